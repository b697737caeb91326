namespace SalesApp.Droid.Widgets
{
    /// <summary>
    /// A bar that shows the background download progress, in percent, with a popup.
    /// </summary>
    public interface IProgressDisplayMenu
    {
        void ShowProgressPopup();
        void HideProgressPopup();
        void SetDownloadProgress(int percent);
        void SetParentForPopups(Android.Views.View homeActivityView);
    }
}
