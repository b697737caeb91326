/*
 * JSON-bound PDF417 scan settings: a label, a field separator, and a map from field position to
 * the document key it fills.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SalesApp.Droid.Utils
{
	public class PDF417Config
	{
		[JsonPropertyAttribute("label")]
		public string Label { get; set; }
		[JsonPropertyAttribute("separator")]
		public string Separator { get; set; }
		[JsonPropertyAttribute("mapping")]
		public Dictionary<int, string> Mapping { get; set; }

	}
}
