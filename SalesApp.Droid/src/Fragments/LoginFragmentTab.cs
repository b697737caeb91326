/*
 * Shows the tablet login flow as popups over the logo layout and answers the same calls as the
 * phone fragment. Each ShowState method dismisses the current popups, builds a fresh login or
 * register popup and wires its event to a handler. That handler forwards to OnLoginClick or
 * OnRegisterClick. The method then adds the header logo when one exists and shows the popup. Popup
 * references stay in the fields after dismissal, so EnableUI, DisableUI and OnResume act on the
 * most recently built ones.
 */
using System;
using Android.Views;
using Android.App;
using Android.OS;
using Android.Graphics;
using Android.Content;
using SalesApp.Droid.Activities;
using SalesApp.Droid.Widgets;
using Android.Widget;

namespace SalesApp.Droid.Fragments
{
	using View = Android.Views.View;
	public class LoginFragmentTab : BaseLoginFragment, ILoginFragment
	{
		public LoginFragmentTab ()
		{
		}
		
		
	    LoadingPopup loadingPopup;
	    LogInPopup loginPopup;
	    RegisterPopup registerPopup;
	    
		#region Views
		/// <summary>
		/// Looked up on each access from the fragment's view, since OnCreateView keeps no reference
		/// to it.
		/// </summary>
		private ImageView Logo
		{
			get { return this.View.FindViewById<ImageView> (Resource.Id.login_logo); }
		}
		#endregion
	    
	    #region Events
	    public Action<LoginArgs> OnLoginClick { get; set; }
		public Action<User> OnRegisterClick { get; set; }
		#endregion
		
		#region Interface Implementation
		/// <summary>
		/// Replaces loginPopup with a new instance; the old one was dismissed by HideAllPopups just
		/// before. The logo is added only when the header logo exists and has a non-empty path.
		/// </summary>
		public void ShowStateDiscoverFullLogin ()
		{
			HideAllPopups ();
			
			loginPopup = new LogInPopup (Activity, backgroundButtonPopUpColor, fontButtonPopUpColor);
			loginPopup.LoginClick += HandleLoginClick;
			loginPopup.Text ("Sign in with your organization and e-mail address:");  
			loginPopup.ShowOrganization ();
			
			if (this.SalesAppApplication.State.ProductCatalogueHeaderLogo != null
				&& !string.IsNullOrEmpty (this.SalesAppApplication.State.ProductCatalogueHeaderLogo.Path)) {
				var logoUri = Android.Net.Uri.Parse (this.SalesAppApplication.State.ProductCatalogueHeaderLogo.Path);
				loginPopup.SetLogo (logoUri, 3);
			}
			
			loginPopup.Show ();
		}

		public void ShowStateDiscover ()
		{
			HideAllPopups ();
			
			loginPopup = new LogInPopup (Activity, backgroundButtonPopUpColor, fontButtonPopUpColor);
			loginPopup.LoginClick += HandleLoginClick; 
		
			if (this.SalesAppApplication.State.ProductCatalogueHeaderLogo != null
				&& !string.IsNullOrEmpty (this.SalesAppApplication.State.ProductCatalogueHeaderLogo.Path)) {
				var logoUri = Android.Net.Uri.Parse (this.SalesAppApplication.State.ProductCatalogueHeaderLogo.Path);
				loginPopup.SetLogo (logoUri, 3);
			}
		
			loginPopup.Show ();
		}

		/// <summary>
		/// Builds the register popup from the account's language collection, with the password
		/// hidden and the id field shown. loginPopup keeps its dismissed instance, which OnResume
		/// shows again.
		/// </summary>
		public void ShowStateRegister ()
		{
			HideAllPopups ();
			
			registerPopup = new RegisterPopup (Activity, SalesApp.Droid.SalesAppApplication.AppData.App.Account.Languages, backgroundButtonPopUpColor, fontButtonPopUpColor);
			registerPopup.HidePassword();
			registerPopup.ShowQuatenexId();
			registerPopup.RegisterClick += HandleRegisterClick;
			
			if (this.SalesAppApplication.State.ProductCatalogueHeaderLogo != null
				&& !string.IsNullOrEmpty (this.SalesAppApplication.State.ProductCatalogueHeaderLogo.Path)) {
				var logoUri = Android.Net.Uri.Parse (this.SalesAppApplication.State.ProductCatalogueHeaderLogo.Path);
				registerPopup.SetLogo (logoUri, 3);
			}
			
			registerPopup.Show ();
		}

		/// <summary>
		/// InputPassword is set before the text and handler, so the popup asks for a password the
		/// first time it shows.
		/// </summary>
		public void ShowStateLogin ()
		{
			HideAllPopups ();
			
			loginPopup = new LogInPopup (Activity, backgroundButtonPopUpColor, fontButtonPopUpColor);

			loginPopup.InputPassword = true;
			loginPopup.Text (Resources.GetString (Resource.String.signin_email_password));
			loginPopup.LoginClick += HandleLoginClick;
			
			if (this.SalesAppApplication.State.ProductCatalogueHeaderLogo != null
				&& !string.IsNullOrEmpty (this.SalesAppApplication.State.ProductCatalogueHeaderLogo.Path)) {
				var logoUri = Android.Net.Uri.Parse (this.SalesAppApplication.State.ProductCatalogueHeaderLogo.Path);
				loginPopup.SetLogo (logoUri, 3);
			}
			
			loginPopup.Show ();
		}

		/// <summary>
		/// Forwards to every popup built so far, whether shown or dismissed.
		/// </summary>
		public void EnableUI ()
		{
			if (loginPopup != null)
			{
				loginPopup.EnabledUI ();
			}

			if (registerPopup != null)
			{
				registerPopup.EnableUI ();
			}
		}

		public void DisableUI ()
		{
			if (loginPopup != null)
			{
				loginPopup.DisableUI ();
			}

			if (registerPopup != null)
			{
				registerPopup.DisableUI ();
			}
		}

		public void ShowLoading ()
		{
			// An earlier loading popup is dismissed first. Otherwise it would lose its only
			// reference once the field is replaced, and HideLoading could never close it.
			HideLoading ();
			loadingPopup = new LoadingPopup (Activity);
			loadingPopup.Show();
		}

		/// <summary>
		/// Dismiss leaves the field set, so RefreshProgress still reaches this popup afterwards.
		/// </summary>
		public void HideLoading ()
		{
			if (loadingPopup != null)
			{
				loadingPopup.Dismiss (true);
			}
		}

		public void RefreshProgress (int progress)
		{
			if (loadingPopup != null)
			{
				loadingPopup.Progress = progress;
			}
		}

		/// <summary>
		/// The fields keep their references after Dismiss; the next ShowState call replaces them.
		/// </summary>
		public void HideAllPopups ()
		{
			if (loginPopup != null)
			{
				loginPopup.Dismiss (true);
			}

			if (registerPopup != null)
			{
				registerPopup.Dismiss (true);
			}
		}
		#endregion
		
		#region Fragment Implementation
		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			return inflater.Inflate (Resource.Layout.login_screen_view, container, false);
		}
		
		/// <summary>
		/// The base setup and InitializeWithColors run before the callback, so any ShowState call
		/// the host makes from it comes after them. The background logo is then set from the same
		/// header logo path.
		/// </summary>
		public override void OnActivityCreated (Bundle savedInstanceState)
		{
			base.OnActivityCreated (savedInstanceState);
			InitializeWithColors();
			
			if (OnCreateActivityCalled != null) {
				OnCreateActivityCalled ();
			}
			
			if (this.SalesAppApplication.State.ProductCatalogueHeaderLogo != null
				&& !string.IsNullOrEmpty (this.SalesAppApplication.State.ProductCatalogueHeaderLogo.Path)) {
				var logoUri = Android.Net.Uri.Parse (this.SalesAppApplication.State.ProductCatalogueHeaderLogo.Path);
				Logo.SetImageURI (logoUri);
			}
		}
		
		/// <summary>
		/// Login, register and loading popups are all dismissed while paused; OnResume shows only
		/// loginPopup again.
		/// </summary>
		public override void OnPause ()
		{
			base.OnPause ();
			HideAllPopups ();
			HideLoading();
		}

		public override void OnResume ()
		{
			base.OnResume ();
			if (loginPopup != null)
			{
				loginPopup.Show ();
			}
		}
		#endregion
		
		#region Event Handlers
		/// <summary>
		/// Passes popup events straight through; with no subscriber the tap is dropped.
		/// </summary>
		void HandleLoginClick (object sender, LoginArgs e)
		{
			if (OnLoginClick != null) {
				OnLoginClick (e);
			}	
	    }
		
		void HandleRegisterClick (object sender, User e)
		{
			if (OnRegisterClick != null) {
				OnRegisterClick (e);
			}
		}
		#endregion
	}
}
