using Android.App;
using Android.Views;
using Android.Widget;

namespace SalesApp.Droid.Widgets
{
    /// <summary>
    /// A modal popup of the tablet login screen: no title, not cancelable, open until the login
    /// screen dismisses it.
    /// </summary>
    public abstract class LoginScreenPopup : Dialog
    {
        protected LoginScreenPopup(Android.App.Activity context, int layout) : base(context, Resource.Style.DialogTheme)
        {
            // Must precede SetContentView.
            Window.RequestFeature(WindowFeatures.NoTitle);
            SetCancelable(false);
            SetContentView(layout);
        }

        protected ImageView Logo { get { return FindViewById<ImageView>(Resource.Id.logo); } }

        /// <summary>
        /// The logo takes at most 1/heightFraction of the screen height.
        /// </summary>
        public void SetLogo(Android.Net.Uri uri, int heightFraction)
        {
            Logo.SetAdjustViewBounds(true);
            Logo.SetMaxHeight(Context.Resources.DisplayMetrics.HeightPixels / heightFraction);
            Logo.SetImageURI(uri);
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
    }
}
