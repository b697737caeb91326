/*
 * JSON-bound QR scan settings: a label, a barcode source, a field separator, and a map from
 * zero-based split position to the document key that receives the field.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SalesApp.Droid.Utils
{
	public class QRConfig
	{
		[JsonPropertyAttribute("label")]
		public string Label { get; set; }
		[JsonPropertyAttribute("source")]
		public string Source { get; set; }
		[JsonPropertyAttribute("separator")]
		public string Separator { get; set; }
		[JsonPropertyAttribute("mapping")]
		public Dictionary<int, string> Mapping { get; set; }

	}
}
