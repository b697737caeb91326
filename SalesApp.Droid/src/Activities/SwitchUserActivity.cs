/*
 * Hosts the user chooser on tablets: sets the layout holding it and, when a header logo file is
 * stored, shows it.
 */
using Android.App;
using Android.OS;
using Android.Widget;

namespace SalesApp.Droid.Activities
{
	/// <summary>
	/// Tablet host of the user chooser; its layout holds the SwitchUserFragment.
	/// </summary>
	[Activity]
	public class SwitchUserActivity : BaseActivity
	{
		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.layout_switch_user_activity);
			// Only a stored logo with a path is shown; otherwise the layout's own image stays.
			if (SalesAppApplication.State.ProductCatalogueHeaderLogo != null && !string.IsNullOrEmpty(SalesAppApplication.State.ProductCatalogueHeaderLogo.Path))
			{
				FindViewById<ImageView>(Resource.Id.SwitchUserCopilotLogo).SetImageURI(Android.Net.Uri.Parse(SalesAppApplication.State.ProductCatalogueHeaderLogo.Path));
			}
		}
	}
}
