/*
 * Adds an email color to the base segment colors. The six-color constructor takes emailColor
 * fourth and passes the other five to the base in their order.
 */
using Android.Graphics;

namespace SalesApp.Droid.Widgets
{
    public class UserSegmentColorModel : BaseSegmentColorModel
    {
        public UserSegmentColorModel()
        {
        }

        public UserSegmentColorModel(Color backgroundColor, Color borderColor, Color nameColor, Color emailColor, Color plusColor, Color plusBackgroundColor) : base(backgroundColor, borderColor, nameColor, plusColor, plusBackgroundColor)
        {
            this.EmailColor = emailColor;
        }

        public Color EmailColor { get; set; }
    }
}
