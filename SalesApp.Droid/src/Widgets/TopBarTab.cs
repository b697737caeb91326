/*
 * Top bar serving both form factors from top_bar_tab_layout. On tablets it wires the user and
 * language dropdowns, the topics and keep-in-touch buttons and the progress bar. On phones it
 * wires only the flyout opener. Child clicks pass to the public Action callbacks, each skipped
 * when unassigned, and a language picked in the dropdown goes to CurrentLanguageSelect.
 * SetCurrentLanguage updates the label and stores the upper-cased language in currentLanguage.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Util;
using SalesApp.Droid.Widgets.Interfaces;
using Android.Graphics;
using SalesApp.Droid.Adapters;

namespace SalesApp.Droid.Widgets
{
    using View = Android.Views.View;
    public class TopBarTab : FrameLayout, IMainNavigationMenu, IProgressDisplayMenu, ILanguageSelector
    {
        private View viewContainer;
        private ProgressBarWithPopup progressBar;
        private UserDropDown userDropDown;
        private LanguageDropDown languageDropDown;

        private ImageButton showFlyoutButton;
        private ImageView copilotLogo;
        private TypefaceTextView languageText;

        /// <summary>
        /// Upper-cased value last passed to SetCurrentLanguage; Initialize copies it to the label
        /// only when it is non-empty.
        /// </summary>
        private string currentLanguage;

        public ImageView CopilotLogo
        { 
            get
            {
                return copilotLogo;
            }
        }

        public Action ShowFlyoutClick{ get; set; }
        public Action TopicsButtonClick { get; set; }
        public Action KeepInTouchButtonClick { get; set; }
        public Action<string> UserDropDownClick { get; set; }
        public Action LanguageButtonClick { get; set; }

        protected UserDropDown UserDropDown
        { 
            get
            {
                return userDropDown;
            }
        }

        protected TypefaceButton TopicsButton { get; set; }
        protected KeepInTouchButton KeepInTouchButton{ get; set; }
        #region ILanguageSelector implementation
        public Action<string> CurrentLanguageSelect { get; set; }
        #endregion

        public TopBarTab(Context context) : base(context)
        {
            Initialize();
        }

        public TopBarTab(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

		/// <summary>
		/// Unlike the other widgets, this wrapper constructor also runs Initialize, which finds the
		/// existing view's children instead of inflating the layout again.
		/// </summary>
		public TopBarTab (IntPtr ptr, JniHandleOwnership handleOnwerShip) : base (ptr, handleOnwerShip)
		{
			Initialize ();
		}

		public TopBarTab (Context context, IAttributeSet attrs, int defstyle) : base (context, attrs, defstyle)
		{
			Initialize ();
		}

        /// <summary>
        /// SetParentForPopups, HideAllDropdowns, the language-list and keep-in-touch methods use
        /// views that only the tablet branch of Initialize finds; on phones those fields stay null.
        /// </summary>
        public void SetParentForPopups(View homeActivityView)
        {
            userDropDown.PopupParentView = homeActivityView;
            progressBar.ParentView = homeActivityView;
        }

        public void HideAllDropdowns()
        {
            userDropDown.HideDropDown();
            languageDropDown.HideDropDown();
        }

        public void SetDownloadProgress(int progress)
        {
            progressBar.SetProgress(progress);
        }

        public void InitializeLanguageDropDown(List<LanguageAdapterModel> languages, Color color)
        {
            languageDropDown.InitializeLanguageList(languages, color);
        }

        public void HideProgressPopup()
        {
            progressBar.HideProgressPopup();
        }

        public void ShowProgressPopup()
        {
            progressBar.ShowProgressPopup();
        }

        public void HideKeepInTouchButton()
        {
            KeepInTouchButton.Visibility = ViewStates.Gone;
        }

        public void ShowKeepInTouchButton()
        {
            KeepInTouchButton.Visibility = ViewStates.Visible;
        }

        public void SetKeepInTouchBadge(int badgeCount)
        {
            KeepInTouchButton.SetBadge(badgeCount);
        }

        private void Initialize()
        {
            LayoutInflater inflater = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
            // A view with no children yet has the layout inflated beneath it; one that already has
            // children reuses them, so nothing is inflated twice. Both paths leave viewContainer
            // equal to this view.
            viewContainer = ChildCount == 0 ? inflater.Inflate(Resource.Layout.top_bar_tab_layout, this) : this;
            progressBar = viewContainer.FindViewById<ProgressBarWithPopup>(Resource.Id.topBar_progress_bar);
            var application = (SalesAppApplication)Context.ApplicationContext;

            // The tablet branch finds and wires the full bar; the phone branch only hooks the
            // flyout opener.
            if(application.IsTablet)
            {
                userDropDown = viewContainer.FindViewById<UserDropDown>(Resource.Id.flyout_layout_user_dropDown_button);
                languageDropDown = viewContainer.FindViewById<LanguageDropDown>(Resource.Id.flyout_layout_language_button);
                languageText = languageDropDown.FindViewById<TypefaceTextView>(Resource.Id.language_selector_button_text);
                
                // A language chosen in the dropdown reaches OnLanguageSelect, which passes it on
                // to CurrentLanguageSelect.
                languageDropDown.SelectCurrenLanguage += OnLanguageSelect;

                TopicsButton = viewContainer.FindViewById<TypefaceButton>(Resource.Id.topBar_topics_button);
                KeepInTouchButton = viewContainer.FindViewById<KeepInTouchButton>(Resource.Id.topBar_keepInTouch_button);
                KeepInTouchButton.SetFontColor(Color.ParseColor(application.State.BlueButtonFontColor));
                copilotLogo = viewContainer.FindViewById<ImageView>(Resource.Id.topBar_copilot_logo);

                KeepInTouchButton.Click += OnKeepInTouchButtonClick;
                UserDropDown.UserDropDownClick += OnUserDropDownClick;
                TopicsButton.Click += OnTopicsButtonClick;
                var customColor = Color.ParseColor(application.State.ProductCatalogueCategoryTableSelectionColor);

                progressBar.SetBackgroundColor(customColor);
                // Progress starts at 1 of a 100 maximum.
                progressBar.Progress = 1;
                progressBar.Max = 100;

                userDropDown.SetFontColor(customColor);

                if(!string.IsNullOrEmpty(currentLanguage))
                {
                    languageText.Text = currentLanguage;
                }
                    
            }
            else
            {
                showFlyoutButton = viewContainer.FindViewById<ImageButton>(Resource.Id.top_bar_phone_show_flyout_button);
                showFlyoutButton.Click += OnShowFlyoutButtonClick;
            }

        }

        private void OnLanguageSelect(object sender, string lang)
        {
            if(CurrentLanguageSelect != null)
            {
                CurrentLanguageSelect(lang);
            }
        }

        private void OnShowFlyoutButtonClick(object sender, EventArgs e)
        {
            if (ShowFlyoutClick != null)
                ShowFlyoutClick();
        }

        private void OnTopicsButtonClick(object sender, EventArgs e)
        {
            if (TopicsButtonClick != null)
                TopicsButtonClick();
        }

        private void OnUserDropDownClick(object sender, string e)
        {
            if (UserDropDownClick != null)
                UserDropDownClick(e);
        }

        private void OnKeepInTouchButtonClick(object sender, EventArgs e)
        {
            if (KeepInTouchButtonClick != null)
                KeepInTouchButtonClick();
        }
        #region implemented abstract members of ILanguageSelector

        public void InitializeLanguageList(List<LanguageAdapterModel> languageList, Color tickColor)
        {
            languageDropDown.InitializeLanguageList(languageList, tickColor);
        }

        public void ShowKeepInTouchButton(bool value)
        {
            // false hides the button with Gone; true shows it.
            if(!value)
                KeepInTouchButton.Visibility = ViewStates.Gone;
            else
                KeepInTouchButton.Visibility = ViewStates.Visible;
        }

        #endregion

        /// <summary>
        /// Any exception from setting the label is swallowed, yet the finally block still stores
        /// the upper-cased value, for example "de" becomes "DE". A null lang changes neither the
        /// label nor the stored value.
        /// </summary>
        public void SetCurrentLanguage(string lang)
        {
            try
            {
                if (lang != null)
                {
                    languageText.Text = lang.ToUpper();
                }
            }
            catch (Exception)
            {
                
            }
            finally
            {
                if (lang != null)
                {
                    currentLanguage = lang.ToUpper();
                }
            }
        }
    }
}
