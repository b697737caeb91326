/*
 * Parses QR-style scan text into document request fields. Initialize reads the QR config, defaults
 * the separator to "/" and records any configured barcode source at once. ParseCode splits on the
 * separator's first character and keeps the non-empty cleaned values at mapped positions. It drops
 * invalid emails, joins repeats per key with ", " and saves the result with the raw text and
 * consent "1".
 */
using System;
using System.Collections.Generic;

using SalesApp.Modules.ProductCatalogue;

using Newtonsoft.Json;

namespace SalesApp.Droid.Utils
{
	public class EmptyInfoModule : InfoModule
	{
		protected QRConfig ScanConfig { get; private set; }

		public string Label  {
			get {
				return ScanConfig.Label;
			}		
		}

		public EmptyInfoModule() {
		}

		public override void Initialize() {
			ScanConfig = Config.UnpackSideModuleConfig<QRConfig>();
			
			if (ScanConfig.Separator == null || ScanConfig.Separator.Length == 0)
			{
				ScanConfig.Separator = "/";
			}

			if (!string.IsNullOrEmpty(ScanConfig.Source))
			{
				UserData.DocumentRequest.Set("barcode_source", ScanConfig.Source, true);
			}
		}

		public override void ParseCode(string text) {
			var separatedString = text.Split(ScanConfig.Separator[0]);
			var documentRequest = UserData.DocumentRequest;
			var valuesPerKey = new Dictionary<string, string>();

			foreach (var map in ScanConfig.Mapping)
			{
				var position = map.Key;
				var key = map.Value;

				// Positions past the last field are skipped, so shorter codes leave those keys
				// unset; for example "a/b" with a mapped position 2 sets nothing for that key.
				if (position >= separatedString.Length)
				{
					continue;
				}

				var value = separatedString[position]
					.Replace("\u001f", string.Empty); // We need to clean up max PDF417 shits

				value = value.Trim();

				if (value.Length == 0)
				{
					continue;
				}
				
				if (key == "email" && !Validator.IsEmailValid(value))
				{
					continue;
				}

				if (valuesPerKey.ContainsKey(key)) {
					valuesPerKey[key] = string.Format("{0}, {1}", valuesPerKey[key], value);
				}
				else {
					valuesPerKey.Add(key, value);
				}
			}
			
			foreach (var entry in valuesPerKey) {
				documentRequest.Set(entry.Key, entry.Value, false);
			}

			documentRequest.Set("complete_scan", text, false);
			documentRequest.Set("consent", "1", false);
		
			documentRequest.Save();
		}
	}

}
