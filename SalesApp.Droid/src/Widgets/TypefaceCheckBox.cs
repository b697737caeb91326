using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;

namespace SalesApp.Droid.Widgets
{
    /// <summary>
    /// A check box with the asset font and a tintable box drawable.
    /// </summary>
    public class TypefaceCheckBox : CheckBox
    {
        public TypefaceCheckBox(Context context) : base(context)
        {
            AssetTypeface.Apply(this, null);
        }

        public TypefaceCheckBox(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            AssetTypeface.Apply(this, attrs);
        }

        /// <summary>
        /// Tints the box the way FormRadioButton tints its tick: Lighten brightens the drawable
        /// toward the colour.
        /// </summary>
        public void SetDrawableColor(Color color)
        {
            var checkBoxDrawable = Context.Resources.GetDrawable(Resource.Drawable.checkbox).Mutate();
            checkBoxDrawable.SetColorFilter(color, PorterDuff.Mode.Lighten);
            SetButtonDrawable(checkBoxDrawable);
        }
    }
}
