using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using SalesApp.Droid.Activities;
using SalesApp.Droid.Adapters;
using SalesApp.Droid.Widgets;

namespace SalesApp.Droid.Fragments
{
	using View = Android.Views.View;
	/// <summary>
	/// User chooser: a tile per user who signed in on this device, and a last tile that signs in
	/// a new user. Phones show it over home; tablets in SwitchUserActivity.
	/// </summary>
	public class SwitchUserFragment : BaseFragment
	{
		private GridView userGridView;
		private UserSegmentAdapter userAdapter;

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			return inflater.Inflate(Resource.Layout.layout_switch_user_fragment, container, false);
		}

		public override void OnActivityCreated(Bundle savedInstanceState)
		{
			base.OnActivityCreated(savedInstanceState);
			var colorModel = new UserSegmentColorModel();
			colorModel.BackgroundColor = Color.ParseColor(SalesAppApplication.State.ProductCatalogueProductTableBackgroundColor);
			colorModel.BorderColor = Color.ParseColor(SalesAppApplication.State.ProductCatalogueCategoryTableSelectionColor);
			colorModel.NameColor = Color.Black;
			colorModel.EmailColor = Color.ParseColor(SalesAppApplication.State.ProductCatalogueCategoryTableSelectionColor);
			colorModel.PlusColor = Color.White;
			colorModel.PlusBackgroundColor = Color.Black;
			userGridView = View.FindViewById<GridView>(Resource.Id.UserGridView);
			// The adapter appends the new-user tile to the list it is given.
			userAdapter = new UserSegmentAdapter(Activity, SalesAppApplication.AppData.Users.OrderBy(u => u.FirstName).ToList(), colorModel, SalesAppApplication.IsTablet);
			userAdapter.UserItemClick += OnUserItemClick;
			userGridView.Adapter = userAdapter;
			userGridView.ItemClick += OnItemClick;
		}

		/// <summary>
		/// Activating the user makes a new UserData and starts its sync; home is then rebuilt for it.
		/// </summary>
		private void OnUserItemClick(object sender, User user)
		{
			SalesAppApplication.AppData.Authentication.SetActive(user.Id);
			ReplaceHome(new Intent(Activity, typeof(HomeActivity)));
		}

		/// <summary>
		/// The user tiles handle their own clicks; the new-user tile has none, so its tap arrives
		/// here and opens the login screen in discover state.
		/// </summary>
		private void OnItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			if (e.Position == userAdapter.Count - 1)
			{
				var intent = new Intent(Activity, typeof(LoginActivity));
				intent.PutExtra("TotallyNewUser", "true");
				ReplaceHome(intent);
			}
		}

		private void ReplaceHome(Intent intent)
		{
			var oldHome = SalesAppApplication.State.OldHomeAcitivty;
			StartActivity(intent);
			if (oldHome != null)
			{
				oldHome.Finish();
			}
			Activity.Finish();
		}
	}
}
