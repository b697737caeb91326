/*
 * Reads backend dates in either of two exact formats with a lenient fallback, and writes dates in
 * the round-trip format.
 */
using System;
using System.Globalization;
using BelroNex.Mono;

namespace SalesApp
{
	public static class DateUtils
	{
		/// <summary>
		/// Matches the JavaScript Date string form; the GMT and CET text are literals, and zzz
		/// expects an offset with a colon.
		/// </summary>
		const string DATE_FORMAT_FULLJS = @"ddd MMM d yyyy HH:mm:ss \G\M\Tzzz (\C\E\T)";
		const string DATE_FORMAT_DOTNET = "yyyy'-'MM'-'dd'T'HH':'mm':'ss.FFFFFFFK";

		public static DateTime Parse(string date)
		{
			DateTime result;
			if (DateTime.TryParseExact (date, new[] { DATE_FORMAT_FULLJS, DATE_FORMAT_DOTNET }, CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
				return result;
			
			//Fallback to autodetect various formats
			Logger.Debug ("DateUtils", "Falling back to default date parsing for date: {0}", date);
			// This fallback uses the current culture.
			if (DateTime.TryParse (date, out result)) {
				return result;
			}
			Logger.Warning ("DateUtils", "Could not parse date: {0}", date);
			// An unparseable date becomes the current time, so callers never receive an error.
			return DateTime.Now;
		}

		public static string ToJSONFormat(this DateTime time)
		{
			// FFFFFFF drops trailing zero fraction digits, and K writes Z, an offset or nothing
			// depending on the DateTime Kind.
			return time.ToString (DATE_FORMAT_DOTNET);
		}
	}
}
