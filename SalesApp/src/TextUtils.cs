using System.Text.RegularExpressions;

namespace SalesApp
{
    public static class TextUtils
    {
        /// <summary>
        /// Converts the input company name into a lowercase filter name
        /// in which every run of characters other than letters and digits
        /// becomes a single hyphen.
        /// </summary>
        /// <returns>The sanitized company name.</returns>
        /// <param name="company">Company.</param>
        public static string SanitizeCompanyInput(string company)
        {
            var lower = company.ToLower();
            // Accented or other non-ASCII letters also become spaces. A null company throws.
            // Example: "Acme & Sons, Inc." becomes "acme   sons  inc".
            var doubleStripped = Regex.Replace(lower, "[^a-z0-9]", m => " ").Trim();
            // Each run of spaces becomes one hyphen, so the example gives "acme-sons-inc".
            return Regex.Replace(doubleStripped, "( +)", m => "-");
        }
    }
}
