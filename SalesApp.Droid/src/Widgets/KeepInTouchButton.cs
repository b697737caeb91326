using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using SalesApp.Droid.Widgets.Interfaces;

namespace SalesApp.Droid.Widgets
{
    /// <summary>
    /// Top-bar button that opens the lead form. Its badge counts the documents selected for the
    /// current request and is hidden at zero.
    /// </summary>
    public class KeepInTouchButton : FrameLayout, IFontColorable
    {
        private TypefaceTextView text;
        private TypefaceTextView badge;

        public KeepInTouchButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            LayoutInflater.From(Context).Inflate(Resource.Layout.view_keep_in_touch_button, this);
            text = FindViewById<TypefaceTextView>(Resource.Id.KeepInTouchText);
            badge = FindViewById<TypefaceTextView>(Resource.Id.KeepInTouchBadge);
            Clickable = true;
        }

        public void SetFontColor(Color color)
        {
            text.SetTextColor(color);
        }

        public void SetBadge(int count)
        {
            badge.Text = count.ToString();
            badge.Visibility = count > 0 ? ViewStates.Visible : ViewStates.Gone;
        }
    }
}
