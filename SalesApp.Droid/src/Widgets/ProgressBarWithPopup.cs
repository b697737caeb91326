using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace SalesApp.Droid.Widgets
{
    /// <summary>
    /// Top-bar download bar. While a download runs, a popup over ParentView shows the percentage.
    /// </summary>
    public class ProgressBarWithPopup : ProgressBar
    {
        private PopupWindow popup;
        private TypefaceTextView progressValue;

        public ProgressBarWithPopup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// The view the popup is shown over; without it the popup is anchored to the bar.
        /// </summary>
        public Android.Views.View ParentView { get; set; }

        public void SetProgress(int percent)
        {
            Progress = percent;
            if (progressValue != null)
            {
                progressValue.Text = percent + " %";
            }
        }

        public void ShowProgressPopup()
        {
            if (popup == null)
            {
                var content = LayoutInflater.From(Context).Inflate(Resource.Layout.view_progressbar_popup, null);
                progressValue = content.FindViewById<TypefaceTextView>(Resource.Id.ProgressValueTextView);
                popup = new PopupWindow(content, ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            }
            progressValue.Text = Progress + " %";
            if (!popup.IsShowing)
            {
                popup.ShowAtLocation(ParentView ?? this, GravityFlags.Top | GravityFlags.Right, 0, 0);
            }
        }

        public void HideProgressPopup()
        {
            if (popup != null)
            {
                popup.Dismiss();
            }
        }
    }
}
