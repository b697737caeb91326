namespace SalesApp.Droid.Adapters
{
    /// <summary>
    /// One language of a language list: its display name, its key and whether it is the current
    /// one.
    /// </summary>
    public class LanguageAdapterModel
    {
        public LanguageAdapterModel(string languageName, string languageKey, bool selected)
        {
            LanguageName = languageName;
            LanguageKey = languageKey;
            Selected = selected;
        }

        public string LanguageName { get; private set; }

        public string LanguageKey { get; private set; }

        public bool Selected { get; set; }
    }
}
