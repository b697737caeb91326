/*
 * Badge scan settings read from the JSON keys "label" and "source"; a missing key leaves null.
 */
using Newtonsoft.Json;

namespace SalesApp.Droid.Utils
{
	public class BadgeEntryConfig
	{
	
		public BadgeEntryConfig()
		{ }
		
		[JsonProperty("label")]
		public string Label { get; set; }
		[JsonProperty("source")]
		public string Source { get; set; }

	}
}
