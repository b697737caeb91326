using Android.App;
using Android.OS;
using Android.Widget;

namespace SalesApp.Droid.Activities
{
	/// <summary>
	/// Tablet host of the topic chooser; its layout holds the SwitchTopicFragment.
	/// </summary>
	[Activity]
	public class SwitchTopicActivity : BaseActivity
	{
		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.layout_switch_topic_activity);
			if (SalesAppApplication.State.ProductCatalogueHeaderLogo != null && !string.IsNullOrEmpty(SalesAppApplication.State.ProductCatalogueHeaderLogo.Path))
			{
				FindViewById<ImageView>(Resource.Id.SwitchTopicCopilotLogo).SetImageURI(Android.Net.Uri.Parse(SalesAppApplication.State.ProductCatalogueHeaderLogo.Path));
			}
		}

		/// <summary>
		/// Without an active topic home has nothing to show and its menus are not wired, so back
		/// stays here until a topic is chosen.
		/// </summary>
		public override void OnBackPressed()
		{
			if (SalesAppApplication.UserData.ActiveTopic != null)
			{
				base.OnBackPressed();
			}
		}
	}
}
