using BelroNex.Mono.Model;
using SQLite;

namespace BelroNex.DownloadRepository
{
	/// <summary>
	/// One group's wish for one URL. Id is "&lt;group&gt;--&lt;hash of url&gt;".
	/// </summary>
	public class Registration : DBObject
	{
		public string Url { get; set; }

		[Indexed]
		public string Group { get; set; }

		public int Priority { get; set; }

		public string Modified { get; set; }

		/// <summary>
		/// The file was downloaded before its modified stamp changed.
		/// </summary>
		public bool Stale { get; set; }
	}
}
