/*
 * Side menu view that inflates flyout_layout, wires its buttons and turns clicks into the public
 * Action callbacks, which its owner assigns. The topics, keep-in-touch and language buttons invoke
 * their own callbacks. The my-account, manage-leads and switch-user buttons all go through
 * UserDropDownClick, each with a fixed tag string. The user dropdown button only toggles the user
 * details container. The language label follows the shared UserData: the subscription is made in
 * Initialize and removed when the view leaves its window.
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
using Android.Views.Animations;
using Android.Animation;

namespace SalesApp.Droid.Widgets
{
    using View = Android.Views.View;
    public class Flyout : FrameLayout, Animation.IAnimationListener, View.IOnClickListener, IMainNavigationMenu, ILanguageSelector
    {
        private FrameLayout keepInTouchButton;
        private TypefaceTextView keepInTouchBadge;
        private TypefaceTextView languageButtonText;

        private FrameLayout topicsButton;
        private FrameLayout languageDropDownButton;
        private FrameLayout userDropdownButton;
        private FrameLayout accountDetailsButton;
        private FrameLayout manageLeadsButton;
        private FrameLayout switchUserButton;
        private LinearLayout userDetailsContainer;

        private View viewContainer;
        private TypefaceTextView userName;
        private TypefaceTextView userLogin;
        private ImageView tickImageView;
        /// <summary>
        /// Any of these callbacks may stay null; every handler checks first, so a click with no
        /// callback assigned does nothing.
        /// </summary>
        public Action TopicsButtonClick { get; set; }
        public Action KeepInTouchButtonClick { get; set; }
        public Action<string> UserDropDownClick { get; set; }
        public Action LanguageButtonClick { get; set; }
        #region ILanguageSelector implementation

        public Action<string> CurrentLanguageSelect { get; set; }

        #endregion

        /// <summary>
        /// The constructors used from code and from layout inflation all build the view through
        /// Initialize.
        /// </summary>
        public Flyout(Context context) : base(context)
        {
            Initialize();
        }

        public Flyout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

		public Flyout (Context context, IAttributeSet attrs, int defStyleAttr) : base (context, attrs, defStyleAttr)
		{
			Initialize ();
		}

		/// <summary>
		/// Wraps an existing Java instance and skips Initialize, so on this path the button and
		/// text fields are never set here.
		/// </summary>
		public Flyout (IntPtr ptr, JniHandleOwnership handleOnwerShip) : base (ptr, handleOnwerShip)
		{
		}

        public void SetParentForPopups(View homeActivityView){
        }

        public void InitializeLanguageDropDown(List<LanguageAdapterModel> languages, Color color)
        {
        }

        public void HideAllDropdowns()
        {
        }

        public void OnClick(View v)
        {
        }

        public void OnAnimationEnd(Animation animation)
        {
        }

        public void OnAnimationRepeat(Animation animation)
        {
        }

        public void OnAnimationStart(Animation animation)
        {
        }

        public void HideKeepInTouchButton()
        {
            // Gone removes the button from layout entirely, so the remaining menu entries close
            // the gap.
            keepInTouchButton.Visibility = ViewStates.Gone;
        }

        public void ShowKeepInTouchButton()
        {
            keepInTouchButton.Visibility = ViewStates.Visible;
        }

        public void SetKeepInTouchBadge(int badgeCount)
        {
            // The count is shown as plain text: 0 displays "0" and a negative number keeps its
            // minus sign.
            keepInTouchBadge.Text = badgeCount.ToString();
        }

        public void SetUserDropdownName(string name, string email)
        {
            userName.Text = name;
            userLogin.Text = email;
        }

        /// <summary>
        /// Inflating with this view as root attaches flyout_layout beneath the Flyout, and Inflate
        /// then returns the Flyout itself, so viewContainer is this view.
        /// </summary>
        private void Initialize()
        {
            LayoutInflater inflater = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
            viewContainer = inflater.Inflate(Resource.Layout.flyout_layout, this);

			userDetailsContainer = viewContainer.FindViewById<LinearLayout> (Resource.Id.flyout_layout_user_details_container);
            keepInTouchButton = viewContainer.FindViewById<FrameLayout>(Resource.Id.flyout_layout_keep_in_touch_button);
            keepInTouchBadge = viewContainer.FindViewById<TypefaceTextView>(Resource.Id.flyout_layout_keep_in_touch_button_badge);
            topicsButton = viewContainer.FindViewById<FrameLayout>(Resource.Id.flyout_layout_topics_button);
            languageDropDownButton = viewContainer.FindViewById<FrameLayout>(Resource.Id.flyout_layout_language_button);
            userDropdownButton = viewContainer.FindViewById<FrameLayout>(Resource.Id.flyout_layout_user_dropDown_button);
            languageButtonText = viewContainer.FindViewById<TypefaceTextView>(Resource.Id.language_selector_button_text);
            // Name and login views are looked up inside the user dropdown button, so the layout
            // must nest them there.
            userName = userDropdownButton.FindViewById<TypefaceTextView>(Resource.Id.user_name);
            userLogin = userDropdownButton.FindViewById<TypefaceTextView>(Resource.Id.user_login);
			tickImageView = viewContainer.FindViewById<ImageView> (Resource.Id.language_selection_tick_icon);
            var application = (SalesAppApplication)Context.ApplicationContext;
            // UserData is static, so this subscription makes UserData hold a reference to this
            // view until OnDetachedFromWindow removes it.
            SalesAppApplication.UserData.CurrentLanguageChanged += OnCurrentLanguageChanged;

            // The login color and the tick tint are applied only when a selection color is
            // configured; otherwise both keep the layout's defaults.
            if (application.State.ProductCatalogueCategoryTableSelectionColor != null)
            {
                var customColor = Color.ParseColor(application.State.ProductCatalogueCategoryTableSelectionColor);
                userLogin.SetTextColor(customColor);
                var tickDrawable = Context.Resources.GetDrawable(Resource.Drawable.tick_icon_black);
                // Mutate gives this drawable its own state, so the color filter does not tint
                // other uses of the same tick resource.
                var tickDrawableMutated = tickDrawable.Mutate();

                #pragma warning disable 618
                tickDrawableMutated.SetColorFilter(customColor, PorterDuff.Mode.Multiply);
                #pragma warning restore 618

                tickImageView.SetImageDrawable(tickDrawableMutated);
            }

            // Each button is wired once, because Initialize runs once per constructed view.
            keepInTouchButton.Click += OnKeepInTouchButtonClick;
            topicsButton.Click += OnTopicsButtonClick;
            languageDropDownButton.Click += OnLanguageDropDownButtonClick;
            userDropdownButton.Click += OnUserDropdownButtonClick;

            // These three menu entries share UserDropDownClick and differ only by the tag
            // FireDropDownClick sends.
            accountDetailsButton = viewContainer.FindViewById<FrameLayout>(Resource.Id.flyout_my_account_button);
            manageLeadsButton = viewContainer.FindViewById<FrameLayout>(Resource.Id.flyout_manage_leads_button);
            switchUserButton = viewContainer.FindViewById<FrameLayout>(Resource.Id.flyout_switch_user_button);

            accountDetailsButton.Click += OnAccountDetailsButtonClick;
            manageLeadsButton.Click += ManageLeadsButtonClick;
            switchUserButton.Click += OnSwitchUserButtonClick;
        }

        /// <summary>
        /// The view's life ends when its window goes, at the activity's destroy.
        /// </summary>
        protected override void OnDetachedFromWindow()
        {
            base.OnDetachedFromWindow();
            if (SalesAppApplication.UserData != null)
                SalesAppApplication.UserData.CurrentLanguageChanged -= OnCurrentLanguageChanged;
        }

        /// <summary>
        /// Upper-cases the new language for the button label, for example "en" shows as "EN". A
        /// null language leaves the previous text.
        /// </summary>
        private void OnCurrentLanguageChanged()
        {
            if(SalesAppApplication.UserData.CurrentLanguage != null)
                languageButtonText.Text = SalesAppApplication.UserData.CurrentLanguage.ToUpper();
        }

        private void OnSwitchUserButtonClick(object sender, EventArgs e)
        {
            FireDropDownClick("SWITCH_USER_FRAGMENT");
        }

        private void ManageLeadsButtonClick(object sender, EventArgs e)
        {
            FireDropDownClick("LEADS_ACTIVITY");
        }

        private void OnAccountDetailsButtonClick(object sender, EventArgs e)
        {
            FireDropDownClick("ACCOUNT_FRAGMENT");
        }

        /// <summary>
        /// Only Invisible counts as hidden here: a Visible or Gone container becomes Invisible, so
        /// one that starts Gone needs two taps to show.
        /// </summary>
        private void OnUserDropdownButtonClick(object sender, EventArgs e)
        {
            if(userDetailsContainer.Visibility == ViewStates.Invisible)
                userDetailsContainer.Visibility = ViewStates.Visible;
            else
                userDetailsContainer.Visibility = ViewStates.Invisible;
        }

        private void OnLanguageDropDownButtonClick(object sender, EventArgs e)
        {
            if (LanguageButtonClick != null)
                LanguageButtonClick.Invoke();
        }

        private void OnTopicsButtonClick(object sender, EventArgs e)
        {
            if (TopicsButtonClick != null)
                TopicsButtonClick();
        }

        private void OnKeepInTouchButtonClick(object sender, EventArgs e)
        {
            if (KeepInTouchButtonClick != null)
                KeepInTouchButtonClick();
        }

        /// <summary>
        /// Forwards the tag unchanged; the receiver decides which screen the string selects.
        /// </summary>
        private void FireDropDownClick(string tag)
        {
            if (UserDropDownClick != null)
                UserDropDownClick(tag);
        }

        #region implemented abstract members of ILanguageSelector

        public void InitializeLanguageList(List<LanguageAdapterModel> languageList, Android.Graphics.Color tickColor)
        {
        }

        public void SetCurrentLanguage(string lang)
        {
        }
        #endregion
    }
}
