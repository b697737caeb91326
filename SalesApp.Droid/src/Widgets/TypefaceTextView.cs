/*
 * A checked text view that loads its font from an asset path, taken from the XML typeface
 * attribute or else the Roboto Light default file. It keeps any bold or italic style already set,
 * and it can recolor its text and a gradient background.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Widget;
using Android.Graphics;
using Android.Graphics.Drawables;
using SalesApp.Droid.Widgets.Interfaces;
using Android.Content.Res;

namespace SalesApp.Droid.Widgets
{
    public class TypefaceTextView : CheckedTextView, IBackgroundColorable, IFontColorable
    {
        private string fontPath;

        public TypefaceTextView(Context context) : base(context)
        {
            Initialize();
        }

        public TypefaceTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Only this constructor reads the typeface attribute; the other constructors that run
            // Initialize use the default font.
            var styles = Context.ObtainStyledAttributes(attrs, Resource.Styleable.TypefaceTextView, 0, 0);
            try
            {
                this.fontPath = styles.GetString(Resource.Styleable.TypefaceTextView_typeface);
            }
            finally
            {
                // Recycling in finally releases the styled attributes even if reading fails.
                styles.Recycle();
            }

            Initialize();
        }

        public TypefaceTextView(IntPtr ptr, Android.Runtime.JniHandleOwnership handleOnwerShip) : base(ptr, handleOnwerShip)
        {
        }

        public TypefaceTextView(Context context, IAttributeSet attrs, int defstyle) : base(context, attrs, defstyle)
        {
            Initialize();
        }

        public void SetFontColor(Android.Graphics.Color color)
        {
            SetTextColor(color);
        }

        public void SetBackgroundColor(Android.Graphics.Color color)
        {
            // Does nothing when there is no background. A background of any type other than
            // GradientDrawable fails the cast.
            if (this.Background != null)
            {
                var background = (GradientDrawable)this.Background;
                background.SetColor(color.ToArgb());
                SetBackgroundDrawable(background);
            }
        }

        private void Initialize()
        {
            if (string.IsNullOrEmpty(this.fontPath))
            {
                this.fontPath = "Fonts/Roboto-Light.ttf";
            }

            var typeface = Typeface.CreateFromAsset(Context.Assets, this.fontPath);
            // Keeps the style the view already has, such as bold from XML, and applies it to the
            // new font.
            if (this.Typeface != null)
            {
                var style = this.Typeface.Style;
                SetTypeface(typeface, style);
            }
            else
            {
                SetTypeface(typeface, TypefaceStyle.Normal);
            }
        }
    }
}
