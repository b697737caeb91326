using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;

namespace SalesApp.Droid.Widgets
{
    /// <summary>
    /// Horizontal bar for sync and download progress; its background colour is the fill colour.
    /// </summary>
    public class ProgressBar : Android.Widget.ProgressBar
    {
        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Indeterminate = false;
        }

        public override void SetBackgroundColor(Color color)
        {
            var fill = new GradientDrawable();
            fill.SetColor(color.ToArgb());
            ProgressDrawable = fill;
            Invalidate();
        }
    }
}
