using Android.Content;
using Android.Util;
using Android.Widget;

namespace SalesApp.Droid.Widgets
{
    /// <summary>
    /// Radio group of LanguageRadioButtons whose tags are language keys.
    /// </summary>
    public class LanguageRadioGroup : RadioGroup
    {
        public LanguageRadioGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// The checked language as the user sees it (its display value, which the account screen's
        /// save matches against the account's languages to find the key), or null while none is checked.
        /// </summary>
        public string CheckedKey
        {
            get
            {
                var radioButton = FindViewById<RadioButton>(CheckedRadioButtonId);
                return radioButton == null ? null : radioButton.Text;
            }
        }
    }
}
