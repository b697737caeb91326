/*
 * Keeps string settings in a dictionary, shared through one Singleton instance and loaded once
 * from a binary file named defaults in the user's documents folder. Every set writes the whole
 * dictionary back to that file. The boolean and date helpers store their values as strings through
 * SetValue.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace BelroNex.Mono
{
	public class Defaults
	{
		private static Singleton<Defaults> defaults = new Singleton<Defaults>();
		public static Defaults Instance { get { return defaults.Instance; } }

		private Dictionary<string, string> values;

		public Defaults ()
		{
			values = new Dictionary<string, string> ();

			// A missing or empty file leaves the dictionary empty, so every getter returns its
			// fallback.
			if (File.Exists (DefaultsFile))
			{
				using (FileStream fs = File.Open(DefaultsFile, FileMode.Open))
				{
					if (fs.Length > 0)
						values = ReadValues (fs);
				}
			}
		}

		private string DefaultsFile
		{
			get
			{
				string documentsPath = Environment.GetFolderPath (Environment.SpecialFolder.MyDocuments);
				return System.IO.Path.Combine (documentsPath, "defaults");
			}
		}

		public void SetValue (string key, string val)
		{
			// The same lock as StoreValues, so no set changes the dictionary while it is written.
			lock (this)
			{
				values [key] = val;
				StoreValues ();
			}
		}

		public string GetValue (string key)
		{
			string result = null;
			values.TryGetValue (key, out result);
			return result;
		}

		public void SetBoolean (string key, bool trueOrFalse)
		{
			SetValue (key, !trueOrFalse ? "false" : "true");
		}

		public bool GetBoolean (string key)
		{
			string val = null;
			// Only the exact string "true" counts; a missing key, "True" or any other text gives
			// false.
			return (values.TryGetValue (key, out val) && val == "true");
		}
		
		public DateTime GetDate (string key)
		{
			string val = null;
			// Dates are kept as tick counts in decimal text; a missing key gives
			// DateTime.MinValue.
			return !values.TryGetValue (key, out val) ? DateTime.MinValue : new DateTime (Int64.Parse (val));
		}
		
		public void SetDate (string key, DateTime time)
		{
			SetValue (key, time.Ticks.ToString ());
		}

		/// <summary>
		/// The format is an Int32 count, then for each entry a key string, a flag, and the value
		/// string only when the flag is true; a false flag restores a null value.
		/// </summary>
		private static Dictionary<string, string> ReadValues (Stream stream)
		{
			var result = new Dictionary<string, string> ();
			try
			{
				BinaryReader reader = new BinaryReader (stream);
				int count = reader.ReadInt32 ();
				for (int i = 0; i < count; i++)
				{
					string key = reader.ReadString ();
					bool hasValue = reader.ReadBoolean ();
					result [key] = hasValue ? reader.ReadString () : null;
				}
			}
			catch (Exception)
			{
				// Any read failure, such as a truncated file, drops the entries already read and
				// yields an empty dictionary.
				result = new Dictionary<string, string> ();
			}
			return result;
		}

		private void StoreValues ()
		{
			lock (this)
			{
				using (FileStream fs = File.Open(DefaultsFile, FileMode.Create))
				{
					BinaryWriter writer = new BinaryWriter (fs);
					writer.Write (values.Count);
					foreach (var pair in values)
					{
						writer.Write (pair.Key);
						writer.Write (pair.Value != null);
						if (pair.Value != null)
							writer.Write (pair.Value);
					}
					writer.Flush ();
				}
			}
		}

	}
}
