using System;

namespace SalesApp.Droid.Widgets
{
    /// <summary>
    /// A view with a button that opens the phone's flyout menu.
    /// </summary>
    public interface IFlyoutOpener
    {
        Action ShowFlyoutClick { get; set; }
    }
}
