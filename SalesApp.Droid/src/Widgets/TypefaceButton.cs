/*
 * Button that applies the asset typeface from its layout attributes when built, and can recolour
 * its text or build a background that changes with the button's state. SetBackgroundFocusColor
 * makes one rounded rectangle per state through Shape and puts them in a state list.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Widget;
using SalesApp.Droid.Widgets.Interfaces;

namespace SalesApp.Droid.Widgets
{
    /// <summary>
    /// A button with the asset font and theme colours: one colour at rest, another while pressed
    /// or focused.
    /// </summary>
    public class TypefaceButton : Button, IFontColorable, IBackgroundColorable
    {
        public TypefaceButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            AssetTypeface.Apply(this, attrs);
        }

        public TypefaceButton(Context context, IAttributeSet attrs, int defstyle) : base(context, attrs, defstyle)
        {
            AssetTypeface.Apply(this, attrs);
        }

        public void SetFontColor(Color color)
        {
            SetTextColor(color);
        }

        public void SetBackgroundFocusColor(Color normalColor, Color focusColor)
        {
            var states = new StateListDrawable();
            states.AddState(new[] { Android.Resource.Attribute.StatePressed }, Shape(focusColor));
            states.AddState(new[] { Android.Resource.Attribute.StateFocused }, Shape(focusColor));
            // A state list uses the first entry that matches, so this empty catch-all set must
            // come last or it would hide the pressed and focused entries.
            states.AddState(new int[0], Shape(normalColor));
            SetBackgroundDrawable(states);
        }

        private GradientDrawable Shape(Color color)
        {
            var shape = new GradientDrawable();
            shape.SetShape(ShapeType.Rectangle);
            shape.SetColor(color.ToArgb());
            // GetDimension gives the resource in pixels, so the radius scales with screen density.
            shape.SetCornerRadius(Context.Resources.GetDimension(Resource.Dimension.corner_radios));
            return shape;
        }
    }
}
