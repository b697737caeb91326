using System;
using Android.App;
using Android.Graphics;
using Android.Text;
using Android.Views;
using Android.Widget;
using SalesApp.Droid.Fragments;

namespace SalesApp.Droid.Widgets
{
    /// <summary>
    /// Tablet sign-in box: logo, label, an organisation field shown only for the full login, one
    /// field for the e-mail or the password, and the sign-in button. It stays open until the login
    /// screen dismisses it.
    /// </summary>
    public class LogInPopup : Dialog
    {
        private bool inputPassword;

        public event EventHandler<LoginArgs> LoginClick = delegate { };

        public LogInPopup(Android.App.Activity context, Color backgroundColor, Color fontColor) : base(context, Resource.Style.DialogTheme)
        {
            // Must precede SetContentView.
            Window.RequestFeature(WindowFeatures.NoTitle);
            SetCancelable(false);
            SetContentView(Resource.Layout.view_login_popup);
            LoginButton.SetBackgroundColor(backgroundColor);
            LoginButton.SetFontColor(fontColor);
            LoginButton.Click += OnLoginButtonClick;
        }

        protected ImageView Logo { get { return FindViewById<ImageView>(Resource.Id.logo); } }
        protected TypefaceTextView Label { get { return FindViewById<TypefaceTextView>(Resource.Id.Label); } }
        protected TypefaceEditText Organization { get { return FindViewById<TypefaceEditText>(Resource.Id.Organization); } }
        protected TypefaceEditText Login { get { return FindViewById<TypefaceEditText>(Resource.Id.Login); } }
        protected TypefaceButton LoginButton { get { return FindViewById<TypefaceButton>(Resource.Id.LoginButton); } }

        /// <summary>
        /// Switches the field to password entry and clears the e-mail typed in the step before.
        /// </summary>
        public bool InputPassword
        {
            set
            {
                inputPassword = value;
                Login.InputType = value ? InputTypes.ClassText | InputTypes.TextVariationPassword : InputTypes.ClassText | InputTypes.TextVariationEmailAddress;
                Login.Hint = Context.Resources.GetString(value ? Resource.String.Password : Resource.String.Email);
                Login.Text = string.Empty;
            }
        }

        public void Text(string text)
        {
            Label.Text = text;
        }

        public void ShowOrganization()
        {
            Organization.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// The logo takes at most 1/heightFraction of the screen height.
        /// </summary>
        public void SetLogo(Android.Net.Uri uri, int heightFraction)
        {
            Logo.SetAdjustViewBounds(true);
            Logo.SetMaxHeight(Context.Resources.DisplayMetrics.HeightPixels / heightFraction);
            Logo.SetImageURI(uri);
        }

        public void EnabledUI()
        {
            SetEnabled(true);
        }

        public void DisableUI()
        {
            SetEnabled(false);
        }

        /// <summary>
        /// False is a no-op, as with the other popups.
        /// </summary>
        public void Dismiss(bool dismissDefinitely)
        {
            if (dismissDefinitely)
            {
                Dismiss();
            }
        }

        private void SetEnabled(bool enabled)
        {
            Organization.Enabled = enabled;
            Login.Enabled = enabled;
            LoginButton.Enabled = enabled;
        }

        private void OnLoginButtonClick(object sender, EventArgs e)
        {
            var args = new LoginArgs();
            if (inputPassword)
            {
                args.Password = Login.Text;
            }
            else
            {
                args.Email = Login.Text;
            }
            args.Organization = Organization.Text;
            LoginClick(this, args);
        }
    }
}
