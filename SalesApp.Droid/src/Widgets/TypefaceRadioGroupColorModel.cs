using Android.Graphics;

namespace SalesApp.Droid.Widgets
{
    /// <summary>
    /// Colours of a language radio button.
    /// </summary>
    public class TypefaceRadioGroupColorModel
    {
        public Color BackgroundColor { get; set; }

        public Color TickColor { get; set; }

        public Color FontColor { get; set; }
    }
}
