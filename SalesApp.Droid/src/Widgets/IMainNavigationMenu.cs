using System;

namespace SalesApp.Droid.Widgets
{
    /// <summary>
    /// The home screen's main menu: the tablet top bar or the phone flyout. UserDropDownClick
    /// passes ACCOUNT_FRAGMENT, SWITCH_USER_FRAGMENT or LEADS_ACTIVITY.
    /// </summary>
    public interface IMainNavigationMenu : ILanguageSelector
    {
        Action TopicsButtonClick { get; set; }
        Action<string> UserDropDownClick { get; set; }
        Action KeepInTouchButtonClick { get; set; }
        Action LanguageButtonClick { get; set; }
        void HideAllDropdowns();
        void SetKeepInTouchBadge(int badgeCount);
        void HideKeepInTouchButton();
        void ShowKeepInTouchButton();
        void SetParentForPopups(Android.Views.View homeActivityView);
    }
}
