/*
 * Tests whether the entire string matches an anchored email pattern, building a new Regex on each
 * call; scan modules use it to drop bad emails.
 */
using System.Text.RegularExpressions;

namespace SalesApp.Droid.Utils
{
	public static class Validator
	{
		public static bool IsEmailValid(string text)
		{
			var regex = new Regex(@"^(?(\"")(\"".+?\""@)|(([0-9a-zA-Z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-zA-Z])@))(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-zA-Z][-\w]*[0-9a-zA-Z]\.)+[a-zA-Z]{2,6}))$");
			return regex.IsMatch(text);
		}
	}

}
