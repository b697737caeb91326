using System;
using System.Collections.Generic;

using SalesApp.Modules.ProductCatalogue;

using Newtonsoft.Json;

namespace SalesApp.Droid.Utils
{
	/// <summary>
	/// The default module for unknown names. A missing config counts as an empty one: the
	/// default separator and no mapping, so a scan stores only the complete code and consent.
	/// </summary>
	public class GenericQRCodeInfoModule : InfoModule
	{
		protected QRConfig ScanConfig { get; private set; }

		public string Label  {
			get {
				return ScanConfig.Label;
			}		
		}

		public GenericQRCodeInfoModule() {
		}

		public override void Initialize() {
			ScanConfig = Config.UnpackSideModuleConfig<QRConfig>() ?? new QRConfig { Mapping = new Dictionary<int, string> () };

			if(ScanConfig != null) {
				if (ScanConfig.Separator == null || ScanConfig.Separator.Length == 0) {
					ScanConfig.Separator = "/";
				}

				if (!string.IsNullOrEmpty(ScanConfig.Source)) {
					UserData.DocumentRequest.Set("barcode_source", ScanConfig.Source, true);
				}
			}
		}

		public override void ParseCode(string text) {
			// Only the first separator character is used, '/' unless configured.
			var separatedString = text.Split(ScanConfig.Separator[0]);
			var documentRequest = UserData.DocumentRequest;
			var valuesPerKey = new Dictionary<string, string>();
			
			foreach (var map in ScanConfig.Mapping)
			{
				var position = map.Key;
				var key = map.Value;

				// Out-of-range positions are skipped.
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

				// Values for the same key are joined with ", ".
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
