/*
 * Shows the account screen layout. If the app state carries a product catalogue header logo with a
 * non-empty path, that path is parsed as a URI and loaded into the screen's logo image. Otherwise
 * the image keeps what the layout gives it.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SalesApp.Droid.Widgets;
using Android.Graphics;
using Android.Views.InputMethods;
using Android.Net;

namespace SalesApp.Droid.Activities
{
	using View = Android.Views.View;
	[Activity]

	public class AccountActivity : BaseActivity, View.IOnTouchListener
	{
		private ImageView copilotLogo;
		protected override void OnCreate (Bundle bundle)
		{	
			base.OnCreate (bundle);

			SetContentView (Resource.Layout.account_activity_layout);
			copilotLogo = FindViewById<ImageView> (Resource.Id.accountActivity_copilot_logo);
			
			if(SalesAppApplication.State.ProductCatalogueHeaderLogo != null && !string.IsNullOrEmpty(SalesAppApplication.State.ProductCatalogueHeaderLogo.Path))
			{
				var uri = Android.Net.Uri.Parse(SalesAppApplication.State.ProductCatalogueHeaderLogo.Path);
				copilotLogo.SetImageURI(uri);
			}
		}
	}
}
