using Android.OS;
using Android.Views;
using Android.Widget;

namespace SalesApp.Droid.Fragments
{
	using View = Android.Views.View;
	/// <summary>
	/// Tablet home panel beside the category list: a welcome text over the active topic's
	/// catalogue background.
	/// </summary>
	public class HomeFragmentTab : BaseFragment
	{
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			return inflater.Inflate(Resource.Layout.layout_home_fragment, container, false);
		}

		public override void OnActivityCreated(Bundle savedInstanceState)
		{
			base.OnActivityCreated(savedInstanceState);
			// HomeActivity stores the background when a topic's branding is applied; without one
			// the layout's image stays.
			var background = SalesAppApplication.State.ProductCatalogueBackground;
			if (background != null && !string.IsNullOrEmpty(background.Path))
			{
				View.FindViewById<ImageView>(Resource.Id.HomeImageView).SetImageURI(Android.Net.Uri.Parse(background.Path));
			}
		}
	}
}
