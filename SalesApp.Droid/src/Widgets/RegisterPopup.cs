/*
 * Collects a new user's details from a popup form and hands them to RegisterClick subscribers. The
 * constructor loads the language dictionary (key to display name) into the spinner and wires the
 * spinner and button handlers. OnLanguageSelected turns the chosen display name back into its key,
 * and OnRegisterButtonClick copies that key and every field's text into a new User. HidePassword
 * and ShowQuatenexId change which fields appear, and EnableUI and DisableUI switch all inputs
 * together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;

namespace SalesApp.Droid.Widgets
{
    /// <summary>
    /// Tablet registration form: name, e-mail, Quatenex ID, password and the default language
    /// chosen among the account's languages. Register raises RegisterClick with the new user.
    /// </summary>
    public class RegisterPopup : LoginScreenPopup
    {
        private readonly Dictionary<string, string> languages;
        private string selectedLanguage;

        /// <summary>
        /// Starts with an empty delegate, so raising it needs no null check when nobody has
        /// subscribed.
        /// </summary>
        public event EventHandler<User> RegisterClick = delegate { };

        public RegisterPopup(Android.App.Activity context, Dictionary<string, string> languages, Color backgroundColor, Color fontColor) : base(context, Resource.Layout.view_register_popup)
        {
            this.languages = languages;
            LanguageSpinner.SetAdapter(languages);
            LanguageSpinner.SelectedItem += OnLanguageSelected;
            RegisterButton.SetBackgroundColor(backgroundColor);
            RegisterButton.SetFontColor(fontColor);
            RegisterButton.Click += OnRegisterButtonClick;
        }

        /// <summary>
        /// Each of these properties looks its view up again on every access rather than caching it.
        /// </summary>
        protected TypefaceEditText FirstName { get { return FindViewById<TypefaceEditText>(Resource.Id.FirstName); } }
        protected TypefaceEditText LastName { get { return FindViewById<TypefaceEditText>(Resource.Id.LastName); } }
        protected TypefaceEditText Email { get { return FindViewById<TypefaceEditText>(Resource.Id.Email); } }
        protected TypefaceEditText QuatenexId { get { return FindViewById<TypefaceEditText>(Resource.Id.QuatenexID); } }
        protected TypefaceEditText Password { get { return FindViewById<TypefaceEditText>(Resource.Id.Password); } }
        protected TypefaceSpinner LanguageSpinner { get { return FindViewById<TypefaceSpinner>(Resource.Id.LanguageSpinner); } }
        protected TypefaceButton RegisterButton { get { return FindViewById<TypefaceButton>(Resource.Id.RegisterButton); } }

        public void HidePassword()
        {
            Password.Visibility = ViewStates.Gone;
        }

        public void ShowQuatenexId()
        {
            QuatenexId.Visibility = ViewStates.Visible;
        }

        public void EnableUI()
        {
            SetEnabled(true);
        }

        public void DisableUI()
        {
            SetEnabled(false);
        }

        /// <summary>
        /// Hidden fields are switched too, so a field shown later is in the same state as the rest.
        /// </summary>
        private void SetEnabled(bool enabled)
        {
            FirstName.Enabled = enabled;
            LastName.Enabled = enabled;
            Email.Enabled = enabled;
            QuatenexId.Enabled = enabled;
            Password.Enabled = enabled;
            LanguageSpinner.Enabled = enabled;
            RegisterButton.Enabled = enabled;
        }

        /// <summary>
        /// The spinner shows language names; the user keeps the language key.
        /// </summary>
        private void OnLanguageSelected(object sender, string languageName)
        {
            // First throws if no entry has this display name; if two keys share a name, the first
            // one enumerated wins.
            selectedLanguage = languages.First(l => l.Value == languageName).Key;
        }

        private void OnRegisterButtonClick(object sender, EventArgs e)
        {
            var user = new User();
            user.FirstName = FirstName.Text;
            user.LastName = LastName.Text;
            user.Username = Email.Text;
            // Read even when HidePassword has hidden the field, so the user gets whatever text
            // that field holds.
            user.Password = Password.Text;
            user.QuatenexId = QuatenexId.Text;
            // Still null if OnLanguageSelected has not run before the click.
            user.Preferences.DefaultLanguage = selectedLanguage;
            RegisterClick(this, user);
        }
    }
}
