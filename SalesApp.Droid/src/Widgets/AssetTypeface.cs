using Android.Graphics;
using Android.Util;
using Android.Widget;

namespace SalesApp.Droid.Widgets
{
    /// <summary>
    /// Gives a text view the font named by its typeface attribute, as TypefaceTextView does;
    /// without the attribute the bundled Roboto Light font is used.
    /// </summary>
    internal static class AssetTypeface
    {
        public static void Apply(TextView view, IAttributeSet attrs)
        {
            string fontPath = null;
            if (attrs != null)
            {
                var styles = view.Context.ObtainStyledAttributes(attrs, Resource.Styleable.TypefaceTextView, 0, 0);
                try
                {
                    fontPath = styles.GetString(Resource.Styleable.TypefaceTextView_typeface);
                }
                finally
                {
                    styles.Recycle();
                }
            }
            if (string.IsNullOrEmpty(fontPath))
            {
                fontPath = "Fonts/Roboto-Light.ttf";
            }
            var typeface = Typeface.CreateFromAsset(view.Context.Assets, fontPath);
            // An existing style such as bold is kept.
            view.SetTypeface(typeface, view.Typeface != null ? view.Typeface.Style : TypefaceStyle.Normal);
        }
    }
}
