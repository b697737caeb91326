/*
 * Holds five colors for a segment: background, border, name, plus sign and plus-sign background.
 * The parameterless constructor leaves them at their default values for later setting, and
 * UserSegmentColorModel extends the set with an email color.
 */
using Android.Graphics;

namespace SalesApp.Droid.Widgets
{
    public class BaseSegmentColorModel
    {
        public BaseSegmentColorModel()
        {
        }

        public BaseSegmentColorModel(Color backgroundColor, Color borderColor, Color nameColor, Color plusColor, Color plusBackgroundColor)
        {
            this.BackgroundColor = backgroundColor;
            this.BorderColor = borderColor;
            this.NameColor = nameColor;
            this.PlusColor = plusColor;
            this.PlusBackgroundColor = plusBackgroundColor;
        }

        public Color BackgroundColor { get; set; }

        public Color BorderColor { get; set; }

        public Color NameColor { get; set; }

        public Color PlusColor { get; set; }

        public Color PlusBackgroundColor { get; set; }
    }
}
