/*
 * Shows a settings image that opens or closes a popup menu with a user header and three entries.
 * It reports which entry was tapped through UserDropDownClick as a fixed string key. Initialize
 * inflates the main layout into this view and the menu layout detached for the popup. It then
 * finds the four entry views, fills them from string resources and from
 * SalesAppApplication.UserData.User, and wires their clicks with AddEvents. PopupView, also
 * defined here, is the popup window used by this class and by LanguageDropDown; its Dismiss leaves
 * the popup open while the screen is off.
 */
using System;
using System.Text;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Widget;
using Android.Util;
using Android.Views;
using SalesApp.Droid.Widgets.Interfaces;
using Android.Graphics.Drawables;
using SalesApp.Droid.Widgets;

namespace SalesApp.Droid.Widgets
{
    using View = Android.Views.View;
    public class UserDropDown : FrameLayout
    {
        private View viewContainer;
        private View dorpdownView;
        private LayoutInflater inflater;
        private ImageView imageView;
        private UserDropDownElementHeader userSettings;
        private UserDropDownElement accountSettings;
        private UserDropDownElement manageLeads;
        private UserDropDownElement switchUser;
        /// <summary>
        /// Replaced by a new instance each time the menu opens, so it refers to the latest popup.
        /// </summary>
        PopupView userPopupView;

        public event EventHandler<string> UserDropDownClick = delegate { };

        public UserDropDown(Context context) : base(context)
        {
            Initialize();
        }

        public UserDropDown(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public UserDropDown(IntPtr ptr, Android.Runtime.JniHandleOwnership handleOnwerShip) : base(ptr, handleOnwerShip)
        {
        }

        public UserDropDown(Context context, IAttributeSet attrs, int defstyle) : base(context, attrs, defstyle)
        {
            Initialize();
        }

        public View PopupParentView { get; set; }

        /// <summary>
        /// Only the header reacts, and it colors its email line.
        /// </summary>
        public void SetFontColor(Android.Graphics.Color color)
        {
            this.userSettings.SetFontColor(color);
        }

        public void SetBackgroundColor(Android.Graphics.Color color)
        {
        }

        public void HideDropDown()
        {
            if (userPopupView != null)
            {
                userPopupView.Dismiss();
            }
        }

        private void Initialize()
        {
            inflater = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
            this.viewContainer = inflater.Inflate(Resource.Layout.UserDropDownMainLayout, this);
            dorpdownView = inflater.Inflate(Resource.Layout.UserDropDownLayout, null);

            imageView = this.viewContainer.FindViewById<ImageView>(Resource.Id.UDRSettingsImage);
            imageView.Click += ViewContainerClick;
            accountSettings = this.dorpdownView.FindViewById<UserDropDownElement>(Resource.Id.AccountSettings);
            manageLeads = this.dorpdownView.FindViewById<UserDropDownElement>(Resource.Id.ManageLeads);
            switchUser = this.dorpdownView.FindViewById<UserDropDownElement>(Resource.Id.SwitchUser);
            userSettings = this.dorpdownView.FindViewById<UserDropDownElementHeader>(Resource.Id.UserDropDownHeader);

            string accountSettingsTitle = this.Resources.GetString(Resource.String.AccountSettings);
            string manageLeadTitle = this.Resources.GetString(Resource.String.ManageLeads);
            string switchUserTitle = this.Resources.GetString(Resource.String.SwitchUser);
            // Requires SalesAppApplication.UserData.User to be set before this view is
            // constructed. First and last name are joined with one space and shown above the
            // username.
            string fullUserName = string.Format("{0} {1}", SalesAppApplication.UserData.User.FirstName, SalesAppApplication.UserData.User.LastName);

            this.userSettings.SetText(fullUserName, SalesAppApplication.UserData.User.Username);
            this.accountSettings.SetText(accountSettingsTitle);
            this.manageLeads.SetText(manageLeadTitle);
            this.switchUser.SetText(switchUserTitle);
            AddEvents();
        }

        private void AddEvents()
        {
            this.userSettings.Click += OnUserSettingsClick;
            this.accountSettings.Click += OnAccountSettingsClick;
            this.manageLeads.Click += OnManageLeads;
            this.switchUser.Click += OnSwitchUserClick;
        }

        /// <summary>
        /// Undoes AddEvents with the same handlers, so each subscription is removed once.
        /// </summary>
        private void RemoveEvents()
        {
            this.userSettings.Click -= OnUserSettingsClick;
            this.accountSettings.Click -= OnAccountSettingsClick;
            this.manageLeads.Click -= OnManageLeads;
            this.switchUser.Click -= OnSwitchUserClick;
        }

        /// <summary>
        /// When no popup is showing, a new one wrapping the same menu view opens below the image;
        /// otherwise the current one is closed.
        /// </summary>
        private void ViewContainerClick(object sender, EventArgs e)
        {
            if (userPopupView == null || !userPopupView.IsShowing)
            {
                // WrapContent lets the popup size itself to the menu layout.
                userPopupView = new PopupView(dorpdownView, FrameLayout.LayoutParams.WrapContent, FrameLayout.LayoutParams.WrapContent);
                userPopupView.ShowAsDropDown(imageView);
            }
            else
            {
                userPopupView.Dismiss();
            }
        }

        private void OnSwitchUserClick(object sender, EventArgs e)
        {
            if (this.UserDropDownClick != null)
            {
                // Listeners tell the entries apart by this key; the tapped entry view is passed as
                // the sender.
                this.UserDropDownClick(sender, "SWITCH_USER_FRAGMENT");
            }
        }

        private void OnManageLeads(object sender, EventArgs e)
        {
            if (this.UserDropDownClick != null)
            {
                this.UserDropDownClick(sender, "LEADS_ACTIVITY");
            }
        }

        private void OnAccountSettingsClick(object sender, EventArgs e)
        {
            if (this.UserDropDownClick != null)
            {
                this.UserDropDownClick(sender, "ACCOUNT_FRAGMENT");
            }
        }

        /// <summary>
        /// Tapping the header raises no event.
        /// </summary>
        private void OnUserSettingsClick(object sender, EventArgs e)
        {
        }
    }

    /// <summary>
    /// Popup window that keeps the Context it was created with, so Dismiss can ask PowerManager
    /// whether the screen is on. Constructors that take a view use that view's Context.
    /// </summary>
    public class PopupView : PopupWindow
    {
        private Context context;

        public PopupView(Context context) : base(context)
        {
            this.context = context;
            Initialize();
        }

        public PopupView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            this.context = context;
            Initialize();
        }

        public PopupView(IntPtr ptr, Android.Runtime.JniHandleOwnership handleOnwerShip) : base(ptr, handleOnwerShip)
        {
        }

        public PopupView(Context context, IAttributeSet attrs, int defstyle) : base(context, attrs, defstyle)
        {
            this.context = context;
            Initialize();
        }

        public PopupView(View view) : base(view)
        {
            this.context = view.Context;
            Initialize();
        }

        public PopupView(View view, int width, int height) : base(view, width, height)
        {
            this.context = view.Context;
            Initialize();
        }

        public override void Dismiss()
        {
            // When the screen is off the call returns without closing, so HideDropDown and the
            // toggle leave the popup up. Dismiss(true) closes it either way.
            var powerManager = (PowerManager)this.context.GetSystemService(Context.PowerService);
            if (powerManager.IsScreenOn)
            {
                base.Dismiss();
            }
        }

        public void Dismiss(bool dimissDefinitely)
        {
            if (dimissDefinitely)
            {
                base.Dismiss();
            }
            else
            {
                // False routes to the screen-checking override above.
                Dismiss();
            }
        }

        private void Initialize()
        {

        }
    }
}
