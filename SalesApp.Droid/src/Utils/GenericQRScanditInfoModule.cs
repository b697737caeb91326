/*
 * Maps parts of a scanned code onto document request keys. Initialize must run first: it loads the
 * QR config, falls back to "/" as the separator and writes the barcode source into the request if
 * one is configured. ParseCode splits the text, filters each mapped value and saves the merged
 * result together with the full scan and a consent flag.
 */
using System;
using System.Collections.Generic;

using SalesApp.Modules.ProductCatalogue;

using Newtonsoft.Json;

namespace SalesApp.Droid.Utils
{
	public class GenericQRScanditInfoModule : InfoModule
	{
		protected QRConfig ScanConfig { get; private set; }

		public string Label  {
			get {
				return ScanConfig.Label;
			}		
		}

		public GenericQRScanditInfoModule() {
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

				if (position >= separatedString.Length)
				{
					continue;
				}

				var value = separatedString[position]
					.Replace("\u001f", string.Empty); // We need to clean up max PDF417 shits

				// Trimming after removing the unit-separator characters lets a field made only of
				// padding count as empty and be skipped.
				value = value.Trim();

				if (value.Length == 0)
				{
					continue;
				}
				
				// Only the key "email" is validated; a bad address is dropped, not stored.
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
