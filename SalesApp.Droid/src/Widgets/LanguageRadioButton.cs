using Android.Content;

namespace SalesApp.Droid.Widgets
{
    /// <summary>
    /// One language of the account screen: text in FontColor, tick in TickColor.
    /// </summary>
    public class LanguageRadioButton : FormRadioButton
    {
        public LanguageRadioButton(Context context, TypefaceRadioGroupColorModel colorModel) : base(context)
        {
            SetFontColor(colorModel.FontColor);
            SetDrawableColor(colorModel.TickColor);
        }

        public void SetChecked(bool value)
        {
            Checked = value;
        }
    }
}
