/*
 * Defines a radio button that draws with a font asset, uses the checkbox drawable as its button,
 * has a left padding, and can recolour its text and its button. The font comes from the typeface
 * attribute when the view is inflated with attributes, otherwise from a default asset path.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using RadioButton = Android.Widget.RadioButton;

namespace SalesApp.Droid.Widgets
{
    public class FormRadioButton : RadioButton, Widgets.Interfaces.IFontColorable, Widgets.Interfaces.IBackgroundColorable
    {
        private string fontPath;

        public FormRadioButton(Context context)
            : base(context)
        {
            Initialize();
        }

        public FormRadioButton(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            // Reads the typeface attribute before Initialize runs, so the default font is used
            // only when none is set; Recycle in finally releases the attribute array even if
            // reading fails.
            var a = Context.ObtainStyledAttributes(attrs, Resource.Styleable.TypefaceTextView, 0, 0);
            try
            {
                fontPath = a.GetString(Resource.Styleable.TypefaceTextView_typeface);
            }
            finally
            {
                a.Recycle();
            }
            Initialize();
        }

        /// <summary>
        /// Does not call Initialize, so a view wrapped from a Java handle keeps its current font,
        /// drawable and padding.
        /// </summary>
        public FormRadioButton(IntPtr ptr, JniHandleOwnership handleOnwerShip) : base(ptr, handleOnwerShip)
        {
        }

        public FormRadioButton(Context context, IAttributeSet attrs, int defstyle)
            : base(context, attrs, defstyle)
        {
            Initialize();
        }

        public void SetFontColor(Color color)
        {
            SetTextColor(color);
        }

        public void SetDrawableColor(Color color)
        {
            SetTickColor(color);
        }

        private void Initialize()
        {
            if (string.IsNullOrEmpty(fontPath))
            {
                fontPath = "Fonts/Roboto-Light.ttf";
            }
            var tf = Typeface.CreateFromAsset(Context.Assets, fontPath);
            // Keeps the style of any typeface already set; without one, the style is normal.
            if (Typeface != null)
            {
                var style = Typeface.Style;
                SetTypeface(tf, style);
            }
            else
            {
                SetTypeface(tf, TypefaceStyle.Normal);
            }

            var layoutParams = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent);
            LayoutParameters = layoutParams;

            // The button looks like a checkbox; SetDrawableColor later swaps in a tinted copy.
            SetButtonDrawable(Context.Resources.GetDrawable(Resource.Drawable.checkbox));

            var paddingIzq = (int)Context.Resources.GetDimension(Resource.Dimension.componentHorizontalPadding);

            SetPadding(paddingIzq, 0, 0, 0);

            Gravity = GravityFlags.Center;
        }

        private void SetTickColor(Color color)
        {
            // Mutate() gives this button its own drawable state, so the filter tints no other user.
            var checkBoxDrawable = Context.Resources.GetDrawable(Resource.Drawable.checkbox).Mutate();
            // Lighten keeps the lighter of the drawable's channels and the colour's, so dark parts
            // take the colour and lighter parts stay.
            checkBoxDrawable.SetColorFilter(color, PorterDuff.Mode.Lighten);
            SetButtonDrawable(checkBoxDrawable);
        }
    }
}
