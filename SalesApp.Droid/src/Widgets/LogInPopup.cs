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
    public class LogInPopup : LoginScreenPopup
    {
        private bool inputPassword;

        public event EventHandler<LoginArgs> LoginClick = delegate { };

        public LogInPopup(Android.App.Activity context, Color backgroundColor, Color fontColor) : base(context, Resource.Layout.view_login_popup)
        {
            LoginButton.SetBackgroundColor(backgroundColor);
            LoginButton.SetFontColor(fontColor);
            LoginButton.Click += OnLoginButtonClick;
        }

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

        public void EnabledUI()
        {
            SetEnabled(true);
        }

        public void DisableUI()
        {
            SetEnabled(false);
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
