using System;
using System.Security.Cryptography;
using System.Text;

namespace BelroNex.DownloadRepository
{
	public static class UrlUtils
	{
		/// <summary>
		/// A file-name-safe key per URL: the hex SHA-1 of its UTF-8 bytes.
		/// </summary>
		public static string HashForUrl (string url)
		{
			return Convert.ToHexString (SHA1.HashData (Encoding.UTF8.GetBytes (url ?? ""))).ToLowerInvariant ();
		}
	}
}
