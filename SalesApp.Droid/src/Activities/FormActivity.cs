/*
 * Shows the toolbar layout with a logo image. When the app state holds a header logo with a
 * non-empty path, the image is loaded from that path parsed as a URI.
 */
using Android.App;
using Android.OS;
using Android.Widget;

namespace SalesApp.Droid.Activities
{
	[Activity]							   
	public class FormActivity : BaseActivity
	{
        ImageView copilotLogo;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			SetContentView (Resource.Layout.layout_toolbar_copilot_logo);             
            copilotLogo = FindViewById <ImageView>(Resource.Id.heading_copilot_logo);

            // With no logo or an empty path, the layout's own image stays.
            if (SalesAppApplication.State.ProductCatalogueHeaderLogo != null && !string.IsNullOrEmpty(SalesAppApplication.State.ProductCatalogueHeaderLogo.Path))
            {
                Android.Net.Uri uri = Android.Net.Uri.Parse(SalesAppApplication.State.ProductCatalogueHeaderLogo.Path);

                copilotLogo.SetImageURI(uri);
            }            
		}
	}
}
