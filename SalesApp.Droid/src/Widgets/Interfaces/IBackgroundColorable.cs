using Android.Graphics;

namespace SalesApp.Droid.Widgets.Interfaces
{
    /// <summary>
    /// A view or popup whose background takes a theme colour.
    /// </summary>
    public interface IBackgroundColorable
    {
        void SetBackgroundColor(Color color);
    }
}
