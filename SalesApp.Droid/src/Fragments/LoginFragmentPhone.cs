/*
 * Drives the phone login screen: one inflated layout holds a login form and a registration form,
 * and only one of them is visible at a time. The host calls the ShowState methods to switch forms
 * and gets taps back through OnLoginClick and OnRegisterClick. These receive a LoginArgs or a User
 * built from the fields. Widget fields are filled only by InitializeWidgets in OnActivityCreated,
 * so every state method needs that to have run first. The base OnCreateActivityCalled callback is
 * raised right after it. A single edit text serves as either email or password input, switched by
 * the InputPassword flag.
 */
using System;
using Android.Views;
using Android.OS;
using Android.Graphics;
using System.Collections.Generic;
using Android.Content;
using SalesApp.Droid.Activities;
using Android.Text;
using SalesApp.Droid.Widgets;
using Android.Widget;

namespace SalesApp.Droid.Fragments
{
	using View = Android.Views.View;
	public class LoginFragmentPhone : BaseLoginFragment, ILoginFragment
	{
		public LoginFragmentPhone ()
		{
		}
		
		/// <summary>
		/// Root inflated in OnCreateView; InitializeWidgets searches it, so it must be set before
		/// OnActivityCreated runs.
		/// </summary>
		private View viewContainer;
		
		#region Views
		private TypefaceEditText organizationEditText;
		private TypefaceEditText loginEditText;
		private TypefaceButton loginButton;
		private TypefaceTextView label;
		/// <summary>
		/// Backing field for InputPassword; it starts false, so until ShowStateLogin sets it
		/// HandleClick treats the shared edit text as the email.
		/// </summary>
		bool inputPassword;
		
		private RelativeLayout loginForm;
	    private RelativeLayout registrationForm;
		
		private SalesApp.Droid.Widgets.ProgressBar progressBar;
		private RelativeLayout loadingContent;
		private TypefaceTextView loadingText;
		
		private TypefaceSpinner languageSpinner;
		private TypefaceButton registerButton;
		private TypefaceEditText firstName;
		private TypefaceEditText lastName;
		private TypefaceEditText email;
		private TypefaceEditText quatenexId;
		private TypefaceEditText registerPassword;
		/// <summary>
		/// Language names last handed to the spinner, refilled on each ShowRegistrationForm call.
		/// </summary>
		string[] items;
		#endregion

		#region Events
	    public Action<LoginArgs> OnLoginClick { get; set; }
		public Action<User> OnRegisterClick { get; set; }
		#endregion
		
		#region Properties
		/// <summary>
		/// Switches the one login edit text between email and password entry. Setting true masks
		/// input, changes the hint and clears the text, so a typed email is not carried over as a
		/// password. Setting false restores plain text but keeps whatever was typed. HandleClick
		/// reads the same flag to decide which LoginArgs field gets the text.
		/// </summary>
		private bool InputPassword
		{
			get { return inputPassword; }
			set {
				inputPassword = value;
				
				if (inputPassword)
				{
					loginEditText.InputType = InputTypes.ClassText | InputTypes.TextVariationPassword;
					loginEditText.Hint = "Password";
					loginEditText.Text = string.Empty;
				}
				else
				{
					loginEditText.InputType = InputTypes.ClassText;
					loginEditText.Hint = "Email";
				}
			}
		}
		
		/// <summary>
		/// Mirrors a value into both the bar and the loading label; with value 40 the label reads
		/// the updating_media string followed by "(40)". The bar's Max is set to 100 in
		/// InitializeWidgets, so values are read against that range.
		/// </summary>
		public int Progress 
    	{ 
    		get 
    		{
    			return progressBar.Progress; 
    		}
    		set
    		{
    			progressBar.Progress = value;
    			loadingText.Text = string.Format("{0} ({1})", Resources.GetString(Resource.String.updating_media), value);
       		}
    	
    	}
    	
    	private string SelectedLanguage { get; set; }
    	#endregion
    	
    	#region Interface Implementation
    	/// <summary>
    	/// Also shows the organization field, so the next tap sends organization plus the email or
    	/// password.
    	/// </summary>
    	public void ShowStateDiscoverFullLogin ()
		{
			ShowLoginForm ();
			EnableUI ();
			
			organizationEditText.Visibility = ViewStates.Visible;
			label.Text = "Sign in with your organization and e-mail address:";
			
			// Unhooked first, so showing this state again does not send each tap twice.
			loginButton.Click -= HandleClick;
			loginButton.Click += HandleClick;
		}

		/// <summary>
		/// Leaves organization visibility and the label text as the previous state set them.
		/// </summary>
		public void ShowStateDiscover ()
		{
			ShowLoginForm ();
			EnableUI ();
			
			// Unhooked first, so showing this state again does not send each tap twice.
			loginButton.Click -= HandleClick;
			loginButton.Click += HandleClick;
		}

		public void ShowStateRegister ()
		{
			ShowRegistrationForm ();
		}

		/// <summary>
		/// Adds no click handler; taps reach HandleClick only if a discover state subscribed it
		/// earlier. The password mode set here makes the next tap send a password instead of an
		/// email.
		/// </summary>
		public void ShowStateLogin ()
		{
			ShowLoginForm ();
			EnableUI ();
			
			organizationEditText.Visibility = ViewStates.Gone;
			InputPassword = true;
			label.Text = Resources.GetString (Resource.String.signin_email_password);
		}

		/// <summary>
		/// Touches only the login form's three widgets; the registration fields are not enabled or
		/// disabled here or in DisableUI.
		/// </summary>
		public void EnableUI ()
		{
			organizationEditText.Enabled = true;
			loginEditText.Enabled = true;
			loginButton.Enabled = true;
		}

		public void DisableUI ()
		{
			organizationEditText.Enabled = false;
			loginEditText.Enabled = false;
			loginButton.Enabled = false;
		}

		public void ShowLoading ()
		{
			// Null when InitializeWidgets has not run yet or the layout has no loading_content
			// view; in that case the call does nothing.
			if (loadingContent != null)
			{
				loadingContent.Visibility = ViewStates.Visible;
			}
		}

		public void HideLoading ()
		{
			if (loadingContent != null)
			{
				loadingContent.Visibility = ViewStates.Gone;
			}
		}

		public void RefreshProgress (int progress)
		{
			Progress = progress;
		}

		/// <summary>
		/// Hides both forms; the loading overlay is left as it is.
		/// </summary>
		public void HideAllPopups ()
		{
			loginForm.Visibility = ViewStates.Gone;
			registrationForm.Visibility = ViewStates.Gone;
		}
		#endregion
		
		#region Fragment Implementation
		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			viewContainer = inflater.Inflate (Resource.Layout.login_screen_view, container, false);
			return viewContainer;
		}
		
		/// <summary>
		/// Widgets are looked up before the callback is raised, so the host can call the ShowState
		/// methods from inside it.
		/// </summary>
		public override void OnActivityCreated (Bundle savedInstanceState)
		{
			base.OnActivityCreated (savedInstanceState);
			InitializeWidgets ();
			
			if (OnCreateActivityCalled != null) {
				OnCreateActivityCalled ();
			}
		}

		#endregion
		
		#region Helper Methods
		private void InitializeWidgets()
		{
			organizationEditText = viewContainer.FindViewById<TypefaceEditText>(Resource.Id.organization_edittext);
			loginEditText = viewContainer.FindViewById<TypefaceEditText>(Resource.Id.login_edittext);
			loginButton = viewContainer.FindViewById<TypefaceButton>(Resource.Id.login_button);
			label = viewContainer.FindViewById<TypefaceTextView>(Resource.Id.label_edittext);
			
			// The forms are looked up on the whole view. The registration fields below are
			// searched inside registrationForm, so email gets that form's login_edittext even
			// though loginEditText is found by the same id.
			registrationForm = viewContainer.FindViewById<RelativeLayout> (Resource.Id.registration_resgistration_form);
			loginForm = viewContainer.FindViewById<RelativeLayout> (Resource.Id.registration_login_form);
			
			loadingContent = viewContainer.FindViewById<RelativeLayout> (Resource.Id.loading_content);
			loadingText = viewContainer.FindViewById<TypefaceTextView> (Resource.Id.loadingText);
			
			languageSpinner = viewContainer.FindViewById<TypefaceSpinner> (Resource.Id.language_widget);
			registerButton = registrationForm.FindViewById<TypefaceButton> (Resource.Id.registration_button);
			
			firstName = registrationForm.FindViewById<TypefaceEditText> (Resource.Id.firstname_widget);
			lastName = registrationForm.FindViewById<TypefaceEditText> (Resource.Id.lastname_widget);
			email = registrationForm.FindViewById<TypefaceEditText> (Resource.Id.login_edittext);
			quatenexId = registrationForm.FindViewById<TypefaceEditText> (Resource.Id.agfaid_widget);
			registerPassword = registrationForm.FindViewById<TypefaceEditText> (Resource.Id.password_edittext);
			
			// Hooked once per OnActivityCreated, unlike the login button, which the ShowState
			// methods hook.
			registerButton.Click += HandleRegisterClick;
			
			progressBar = viewContainer.FindViewById<SalesApp.Droid.Widgets.ProgressBar> (Resource.Id.loginPhoneProgressBar);
			// Color.ParseColor throws on a string it cannot parse, so a bad theme color stops
			// widget setup at this point.
			Color c = Color.ParseColor (this.SalesAppApplication.State.ProductCatalogueCategoryTableSelectionFontColor);
			progressBar.SetBackgroundColor (c);
			
			// The bar starts at 1 out of 100 until the first RefreshProgress call.
			progressBar.Progress = 1;
			progressBar.Max = 100;
			progressBar.Invalidate ();

			Colorize();
		}

		private void Colorize()
		{
            // The login button's normal background uses the same color as the progress bar
            // background.
            Color colorFontNormal = Color.ParseColor(this.SalesAppApplication.State.ProductCatalogueCategoryTableSelectionFontColor);
            Color colorFocus = Color.ParseColor(this.SalesAppApplication.State.BlueButtonFocus);
            Color colorFont = Color.ParseColor(this.SalesAppApplication.State.BlueButtonFontColor);
            loginButton.SetBackgroundFocusColor(colorFontNormal, colorFocus);
            loginButton.SetFontColor(colorFont);
		}

		/// <summary>
		/// Builds LoginArgs from the current fields and does nothing when there is no subscriber.
		/// Only one of Password or Email is set, chosen by InputPassword. Organization is read even
		/// when its field is hidden, so it carries whatever text remains in it.
		/// </summary>
		private void HandleClick (object sender, EventArgs e)
		{
			if (OnLoginClick != null) {
				LoginArgs loginArgs = new LoginArgs ();
				if (InputPassword)
				{
					loginArgs.Password = loginEditText.Text;
				}
				else
				{
					loginArgs.Email = loginEditText.Text;
				}
				
				loginArgs.Organization = organizationEditText.Text;
				OnLoginClick (loginArgs);
			}
		}

		private void HandleRegisterClick (object sender, EventArgs e)
		{
			// The User is built even with no subscriber; DefaultLanguage stays null until the
			// spinner has reported a selection.
			var user = new User ();
			
			user.FirstName = firstName.Text;
			user.LastName = lastName.Text;
			user.Username = email.Text;
			user.Password = registerPassword.Text;
			user.QuatenexId = quatenexId.Text;
			user.Preferences.DefaultLanguage = SelectedLanguage;
			
			if (OnRegisterClick != null) {
				OnRegisterClick (user);
			}
		}
		
		private void ShowLoginForm ()
		{
			loginForm.Visibility = ViewStates.Visible;
			registrationForm.Visibility = ViewStates.Gone;
		}
		
		private void ShowRegistrationForm ()
		{
			// Spinner items are the account's language values, in the order the collection
			// enumerates them; the chosen string is stored in SelectedLanguage.
			var languages = AppData.App.Account.Languages;
			items = new string[ languages.Count ];
			languages.Values.CopyTo( items, 0);
			
			languageSpinner.SetAdapter (items);
			
			languageSpinner.SelectedItem += OnLanguageSelected;
			
			loginForm.Visibility = ViewStates.Gone;
			registrationForm.Visibility = ViewStates.Visible;
		}

		private void OnLanguageSelected (object sender, string e)
		{
			SelectedLanguage = e;
		}
		
		#endregion
	}
}
