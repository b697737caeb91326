using Android.Graphics;

namespace SalesApp.Droid.Widgets.Interfaces
{
    /// <summary>
    /// A view whose text takes a theme colour.
    /// </summary>
    public interface IFontColorable
    {
        void SetFontColor(Color color);
    }
}
