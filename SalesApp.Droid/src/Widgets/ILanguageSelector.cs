using System;
using System.Collections.Generic;
using SalesApp.Droid.Adapters;

namespace SalesApp.Droid.Widgets
{
    /// <summary>
    /// A menu that lists the account's languages and reports the chosen language key.
    /// </summary>
    public interface ILanguageSelector
    {
        Action<string> CurrentLanguageSelect { get; set; }
        void InitializeLanguageList(List<LanguageAdapterModel> languageList, Android.Graphics.Color tickColor);
        void SetCurrentLanguage(string lang);
    }
}
