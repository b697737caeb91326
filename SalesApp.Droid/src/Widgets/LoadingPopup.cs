/*
 * Shows sync progress in a dialog of the tablet login screen. Setting Progress moves the bar,
 * whose maximum is 100, and rewrites the caption with the same number. The constructor colours the
 * bar from the application state before the first value is set.
 */
using Android.App;
using Android.Graphics;
using Android.Views;

namespace SalesApp.Droid.Widgets
{
    /// <summary>
    /// Sync progress over the tablet login screen, 0 to 100, with the same caption as the phone
    /// screen: "Updating media (42)".
    /// </summary>
    public class LoadingPopup : LoginScreenPopup
    {
        public LoadingPopup(Android.App.Activity context) : base(context, Resource.Layout.view_loading_popup)
        {
            // State lives on the application object, which is reached through the activity's
            // application context.
            var state = ((SalesAppApplication)context.ApplicationContext).State;
            LoadingBar.SetBackgroundColor(Color.ParseColor(state.ProductCatalogueCategoryTableSelectionFontColor));
            LoadingBar.Max = 100;
            // This goes through the setter, so the caption already shows 1 before any update
            // arrives.
            Progress = 1;
        }

        /// <summary>
        /// Each use looks the view up again; that works because the base constructor has already
        /// set the content view.
        /// </summary>
        protected ProgressBar LoadingBar { get { return FindViewById<ProgressBar>(Resource.Id.LoadingBar); } }
        protected TypefaceTextView LoadingText { get { return FindViewById<TypefaceTextView>(Resource.Id.LoadingText); } }

        public int Progress
        {
            set
            {
                LoadingBar.Progress = value;
                LoadingText.Text = string.Format("{0} ({1})", Context.Resources.GetString(Resource.String.updating_media), value);
            }
        }
    }
}
