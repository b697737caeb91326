/*
 * Lets the user edit account preferences and save them through the user's SavePreferences: the
 * user's segment, one radio button per configured language with the default checked, and an
 * optional personal mail message. On tablets the Save and Cancel buttons come from the fragment's
 * own layout. On phones they are the two buttons of the hosting HomeActivity's TopBarPhone, which
 * OnActivityCreated relabels, recolors and shows. Every view property looks its view up again
 * through the activity on each access. Click handlers follow the lifecycle: attached in Initialize
 * and OnResume, and detached in OnPause and when the screen closes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SalesApp.Droid.Widgets;
using Android.Graphics;
using Android.Views.InputMethods;
using SalesApp.Droid.Fragments;

namespace SalesApp.Droid.Activities {
	using View = Android.Views.View;
	[Activity]
	public class AccountFragment : BaseFragment, View.IOnTouchListener {
		/// <summary>
		/// These lookups go through the activity, not the fragment's own view, so the ids must be
		/// reachable in the activity's view tree once the inflated layout is attached.
		/// </summary>
		protected LanguageRadioGroup LanguageRadioGroup {
			get{ return Activity.FindViewById<LanguageRadioGroup> (Resource.Id.accountActivity_language_selector); }
		}

		protected FrameLayout UserSegmentConteiner {
			get{ return Activity.FindViewById<FrameLayout> (Resource.Id.accountActivity_userSegmentContainer); }
		}

		/// <summary>
		/// On phones the host must be a HomeActivity, because the button comes from its
		/// TopBarPhone, where SecondButton is save and FirstButton is cancel.
		/// </summary>
		protected TypefaceButton SaveButton {
			get {
                if (SalesAppApplication.IsTablet)
                {
                    return Activity.FindViewById<TypefaceButton>(Resource.Id.accountActivity_save_button);
                }
                return (Activity as HomeActivity).TopBarPhone.SecondButton;
			}
		}

		protected TypefaceButton CancelButton {
			get { 
                if (SalesAppApplication.IsTablet)
                {
                    return Activity.FindViewById<TypefaceButton>(Resource.Id.accountActivity_cancel_button);
				}
                return (Activity as HomeActivity).TopBarPhone.FirstButton;
			}
		}

        protected UserData UserData
        {
            get
            {
                return SalesAppApplication.UserData;
            }
        }

		protected TypefaceEditText PersonalMessage {
			get { return Activity.FindViewById<TypefaceEditText>(Resource.Id.accountActivity_personalMessage); }
		}

		protected LinearLayout AccountContent {
			get { return Activity.FindViewById<LinearLayout>(Resource.Id.accountActivity_accountContent); }
		}

		/// <summary>
		/// Captured from UserData.User in Initialize; InitializeAccount, InitializeLanguage and
		/// OnSaveButtonClick all work on this same instance.
		/// </summary>
		private User user;

		/// <summary>
		/// Shows the soft keyboard when the touched view is a TypefaceEditText and hides it for any
		/// other view. Returning true reports every touch as consumed, including when v is null.
		/// </summary>
		public bool OnTouch (View v, MotionEvent e)
		{
			InputMethodManager inputMethodManager = (InputMethodManager)Activity.GetSystemService (Context.InputMethodService);     

			if (v != null) {
				bool isTypeFace = v is TypefaceEditText;
				if (isTypeFace) {
					inputMethodManager.ShowSoftInput (v, ShowFlags.Forced);
				} else {
					inputMethodManager.HideSoftInputFromWindow (v.WindowToken, HideSoftInputFlags.None);
				}
			}
			return true;
		}

        public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the fragment manager adds the returned view to
            // container itself.
            return inflater.Inflate (Resource.Layout.account_layout, container, false);
        }

        public override void OnActivityCreated (Bundle savedInstanceState)
        {
            base.OnActivityCreated (savedInstanceState);
            // OnTouch receives touches that reach the content layout; since that layout is not a
            // TypefaceEditText, they hide the keyboard.
            AccountContent.SetOnTouchListener (this);
            // Phone-only setup of the shared top bar: the two buttons get their cancel and save
            // labels and the same colors Colorize applies, then are made visible.
            if (!SalesAppApplication.IsTablet) {
                var home = Activity as HomeActivity;
                if (home != null) {
					home.TopBarPhone.FirstButton.Text = Resources.GetString (Resource.String.cancel_button_text);
					home.TopBarPhone.SecondButton.Text = Resources.GetString (Resource.String.save_button_text);
					// Color.ParseColor throws if any of these State strings is not a valid color
					// string.
					Color customFontColor = Color.ParseColor(SalesAppApplication.State.ProductCatalogueCategoryTableSelectionFontColor);
					Color customFocusColor = Color.ParseColor(SalesAppApplication.State.BlueButtonFocus);
                    var customButtonColor = Color.ParseColor(SalesAppApplication.State.ProductCatalogueCategorySeparatorColor);
                    var customFocus = Color.ParseColor(SalesAppApplication.State.GrayButtonFocus);
                    var customBlueButtonFontColor = Color.ParseColor(SalesAppApplication.State.BlueButtonFontColor);
                    home.TopBarPhone.FirstButton.SetBackgroundFocusColor(customButtonColor, customFocus);
                    home.TopBarPhone.FirstButton.SetFontColor(Color.Black);
                    home.TopBarPhone.SecondButton.SetBackgroundFocusColor(customFontColor, customFocusColor);
					home.TopBarPhone.SecondButton.SetFontColor(customBlueButtonFontColor);
					home.TopBarPhone.FirstButton.Visibility = ViewStates.Visible;
					home.TopBarPhone.SecondButton.Visibility = ViewStates.Visible;
                }
            }
            // Runs after the phone top bar is prepared, because Colorize and AddEvents reach the
            // buttons through SaveButton and CancelButton.
            Initialize ();
        }

        /// <summary>
        /// The buttons are made Invisible here, not Gone. OnResume shows and hooks them again.
        /// </summary>
        public override void OnPause ()
        {
            base.OnPause ();
		    CancelButton.Visibility = ViewStates.Invisible;
		    SaveButton.Visibility = ViewStates.Invisible;
		    RemoveEvents ();
        }

        public override void OnResume ()
        {
            // On first display this follows OnActivityCreated, so AddEvents is reached twice; its
            // leading RemoveEvents keeps the handlers from doubling.
            base.OnResume ();
            CancelButton.Visibility = ViewStates.Visible;
            SaveButton.Visibility = ViewStates.Visible;
            AddEvents ();
        }

		private void Initialize ()
		{
			Colorize ();
            // user must be set before InitializeAccount and InitializeLanguage, which both read
            // it.
            user = UserData.User;
			AddEvents ();
			InitializeAccount ();
			InitializeLanguage ();
			InitializeMessage ();
		}

		/// <summary>
		/// Handlers already attached are removed first, so each button holds one of each. RemoveEvents
		/// runs on the cancel path, including cancels triggered by save on tablets, and in OnPause,
		/// which ends the screen's use of the buttons until OnResume.
		/// </summary>
		private void AddEvents ()
		{
			RemoveEvents ();
			SaveButton.Click += OnSaveButtonClick;
			CancelButton.Click += OnCancelClick;
		}

		public void RemoveEvents ()
		{
			SaveButton.Click -= OnSaveButtonClick;
			CancelButton.Click -= OnCancelClick;
		}

		/// <summary>
		/// Builds a UserSegment colored from the catalogue state, fills it with the current user
		/// and adds it to the container. Each call adds one more segment.
		/// </summary>
		private void InitializeAccount ()
		{
			UserSegmentColorModel userSegmentColorModel = new UserSegmentColorModel ();
			userSegmentColorModel.BackgroundColor = Color.ParseColor (SalesAppApplication.State.ProductCatalogueProductTableBackgroundColor);
			userSegmentColorModel.BorderColor = Color.ParseColor (SalesAppApplication.State.ProductCatalogueCategoryTableSelectionColor);
			userSegmentColorModel.NameColor = Color.Black;
			userSegmentColorModel.EmailColor = Color.ParseColor (SalesAppApplication.State.ProductCatalogueCategoryTableSelectionColor);
			userSegmentColorModel.PlusColor = Color.White;
			userSegmentColorModel.PlusBackgroundColor = Color.Black; 
			UserSegment userSegment = new UserSegment (Activity, userSegmentColorModel, SalesAppApplication.IsTablet);
			userSegment.Visibility = ViewStates.Visible;
			userSegment.SetUser (user);
			UserSegmentConteiner.AddView (userSegment);
		}

		/// <summary>
		/// Adds one LanguageRadioButton per entry of the account's Languages map, with the value as
		/// text and the key in Tag. A button starts checked only when its key equals the user's
		/// DefaultLanguage. Example: with en→English, de→Deutsch and default "de", only Deutsch is
		/// checked. A null DefaultLanguage leaves every button unchecked.
		/// </summary>
		private void InitializeLanguage ()
		{
			TypefaceRadioGroupColorModel typefaceRadioGroupColorModel = new TypefaceRadioGroupColorModel ();
			typefaceRadioGroupColorModel.BackgroundColor = Color.ParseColor (SalesAppApplication.State.ProductCatalogueProductTableBackgroundColor);
			typefaceRadioGroupColorModel.TickColor = Color.ParseColor (SalesAppApplication.State.ProductCatalogueCategoryTableSelectionColor);
			typefaceRadioGroupColorModel.FontColor = Color.ParseColor (SalesAppApplication.State.ProductCatalogueCategoryTableFontColor);
			LanguageRadioButton languageRadioButton = new LanguageRadioButton (Activity, typefaceRadioGroupColorModel);
			string defaultLanguage = user.Preferences.DefaultLanguage;
			Dictionary<string, string> languages = SalesAppApplication.AppData.App.Account.Languages;
			foreach (KeyValuePair<string, string> entry in languages) {
				int padding = (int)Resources.GetDimension (Resource.Dimension.padding);
				languageRadioButton = new LanguageRadioButton (Activity, typefaceRadioGroupColorModel);
				languageRadioButton.SetBackgroundColor (typefaceRadioGroupColorModel.BackgroundColor);
				languageRadioButton.Text = entry.Value;
				languageRadioButton.Tag = entry.Key;
				FrameLayout.LayoutParams layoutParams = new FrameLayout.LayoutParams (ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
				languageRadioButton.LayoutParameters = layoutParams;
				if (entry.Key.Equals (defaultLanguage)) {
					languageRadioButton.SetChecked (true);
				} else {
					languageRadioButton.SetChecked (false);
				}
				LanguageRadioGroup.AddView (languageRadioButton);
			}
		}

		private void InitializeMessage ()
		{
			// When the account turns the personal message off, the field is Gone, so it takes no
			// space and its text is left unset.
			if (SalesAppApplication.AppData.App.Account.PersonalMailMessage) {
				PersonalMessage.Visibility = ViewStates.Visible;
				string message = UserData.User.Preferences.PersonalMailMessage;
				PersonalMessage.Text = message;
			} else {
				PersonalMessage.Visibility = ViewStates.Gone;
			}
		}

		/// <summary>
		/// Save takes the blue-button focus and font colors; Cancel takes the separator and
		/// gray-button focus colors with black text.
		/// </summary>
		private void Colorize ()
		{
            Color customFontColor = Color.ParseColor (SalesAppApplication.State.ProductCatalogueCategoryTableSelectionFontColor);
            Color customColor = Color.ParseColor (SalesAppApplication.State.BlueButtonFocus); 
            var customBlueButtonFontColor = Color.ParseColor (SalesAppApplication.State.BlueButtonFontColor);
            var customButtonColor = Color.ParseColor (SalesAppApplication.State.ProductCatalogueCategorySeparatorColor); 
            var customFocus = Color.ParseColor (SalesAppApplication.State.GrayButtonFocus); 
			SaveButton.SetBackgroundFocusColor (customFontColor, customColor);
            SaveButton.SetFontColor (customBlueButtonFontColor);
			CancelButton.SetBackgroundFocusColor (customButtonColor, customFocus);
			CancelButton.SetFontColor (Color.Black);
		}

		/// <summary>
		/// Detaches both handlers before closing, so further taps during teardown reach nothing.
		/// Tablets finish the hosting activity; phones ask HomeActivity to remove this fragment.
		/// </summary>
		private void OnCancelClick (object sender, EventArgs e)
		{
			RemoveEvents ();
            if (SalesAppApplication.IsTablet)
            {
                Activity.Finish();
            }
            else
            {
                (Activity as HomeActivity).RemoveFragment(this);
            }
		}

		private void OnSaveButtonClick (object sender, EventArgs e)
		{
			// The message text is copied into the preferences before SavePreferences persists
			// them.
			user.Preferences.PersonalMailMessage = PersonalMessage.Text;
			// CurrentLanguage is first set to the group's CheckedKey. The loop then looks for a
			// language whose display value equals that string, and for each match it sets both
			// DefaultLanguage and CurrentLanguage to that entry's key. With no match,
			// DefaultLanguage keeps its old value.
			String visibleLanguage = LanguageRadioGroup.CheckedKey;
			SalesAppApplication.UserData.CurrentLanguage = visibleLanguage;

			Dictionary<string, string> languages = SalesAppApplication.AppData.App.Account.Languages;
			foreach (KeyValuePair<string, string> entry in languages) {
				if (entry.Value.Equals (visibleLanguage)) {
					user.Preferences.DefaultLanguage = entry.Key;
					SalesAppApplication.UserData.CurrentLanguage = entry.Key;
				}
			}
			user.SavePreferences ();

			// Tablets reuse the cancel path to detach handlers and finish. Phones close through
			// the activity's back handling.
			if (SalesAppApplication.IsTablet) {
				OnCancelClick (this, null);
			} else {
				Activity.OnBackPressed ();
			}
		}
	}
}
