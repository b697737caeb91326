/*
 * Turns scanned text into document request fields. The PDF417 module's Initialize must run before
 * ParseCode, because it loads the config and defaults the separator to a tab. ParseCode splits the
 * text, maps split positions to keys, then cleans and filters each value and joins repeats per
 * key. It sets the results with the raw scan and consent "1", then saves. The badge module only
 * loads its config and exposes its label.
 */
using System;
using System.Collections.Generic;

using SalesApp.Modules.ProductCatalogue;

using Newtonsoft.Json;

namespace SalesApp.Droid.Utils
{
	public class GenericPDF417InfoModule : InfoModule
	{
		protected PDF417Config ScanConfig { get; private set; }

		public GenericPDF417InfoModule() {
		}

		public override void Initialize() {
			ScanConfig = Config.UnpackSideModuleConfig<PDF417Config>();
			if (ScanConfig.Separator == null || ScanConfig.Separator.Length == 0)
			{
				ScanConfig.Separator = "\t";
			}
		}

		public override void ParseCode(string text) {
			// Only the first separator character is used, so a separator of "ab" splits on 'a'
			// alone.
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
					// Repeated keys join in the mapping's enumeration order; for example {0:name,
					// 1:name} on "Ann<tab>Lee" gives "Ann, Lee".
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
	
	public class BadgeEntryInfoModule : InfoModule
	{
		protected BadgeEntryConfig ScanConfig { get; private set; }

		public string Label {
			get {
				return ScanConfig.Label;
			}		
		}
		
		public BadgeEntryInfoModule() {
		}

		public override void Initialize() {
			ScanConfig = Config.UnpackSideModuleConfig<BadgeEntryConfig>();
		}

		public override void ParseCode(string text) {
		}
	}
}
