/*
 * A downloadable file described by its MIME type, modification value and URL, read from JSON.
 */
using Newtonsoft.Json;

namespace SalesApp
{
	public class Attachment
	{
		[JsonProperty("mime")]
		public string Mime { get; set; }

		[JsonProperty("modified")]
		public string Modified { get; set; }

		[JsonProperty("url")]
		public string Url { get; set; }
	}
}
