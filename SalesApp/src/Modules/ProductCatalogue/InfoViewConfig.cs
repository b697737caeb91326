/*
 * Describes the layout of an info form, read from JSON: sections of fields and an optional side
 * module with its own loosely typed config. Fields flattens every section in order, and the
 * lookups return the first matching field or null. CopyToSimilar on each field decides what
 * DocumentRequest.FillSimilar copies to a new request.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Linq;

namespace SalesApp.Modules.ProductCatalogue
{
	public class InfoViewConfig : ViewConfig
	{
		public InfoViewConfig () : base ()
		{
		}

		[JsonProperty("add_similar")]
		public Boolean AddSimilar {
			get;
			set;
		}

		[JsonProperty("side_module")]
		public string SideModule {
			get;
			set;
		}

		[JsonProperty("side_module_key")]
		public string SideModuleKey {
			get;
			set;
		}

		[JsonProperty("side_module_config")]
		public Object SideModuleConfig {
			get;
			set;
		}

		[JsonProperty("sections")]
		public List<InfoSection> Sections {
			get;
			set;
		}

		/// <summary>
		/// Yields lazily, so each lookup walks the sections again and sees their current contents.
		/// </summary>
		public IEnumerable<InfoField> Fields {
			get {
				foreach (var section in Sections) {
					foreach (var field in section.Fields) {
						yield return field;
					}
				}
			}
		}

		public InfoField FieldWithId(string id)
		{
			return Fields.Where (f => f.Id == id).FirstOrDefault ();
		}

		public InfoField FieldWithType(string type)
		{
			return Fields.Where (f => f.Kind == type).FirstOrDefault ();
		}

		/// <summary>
		/// Round-trips the untyped config through JSON text to bind it to T, so T only needs
		/// matching JSON names.
		/// </summary>
		public T UnpackSideModuleConfig<T>()
		{
			return JsonConvert.DeserializeObject<T> (JsonConvert.SerializeObject (SideModuleConfig));
		}
	}

	public class InfoSection
	{
		public InfoSection () : base ()
		{
		}

		[JsonProperty("name")]
		public string Name {
			get;
			set;
		}

		[JsonProperty("layout")]
		public string Layout {
			get;
			set;
		}

		[JsonProperty("fields")]
		public List<InfoField> Fields {
			get;
			set;
		}
	}

	public class InfoField
	{
		public InfoField () : base ()
		{
		}

		[JsonProperty("id")]
		public string Id {
			get;
			set;
		}

		[JsonProperty("kind")]
		public string Kind {
			get;
			set;
		}

		[JsonProperty("label")]
		public string Label {
			get;
			set;
		}

		[JsonProperty("values")]
		public Dictionary<string, string> Values {
			get;
			set;
		}

		[JsonProperty("options")]
		public List<string> Options {
			get;
			set;
		}

		[JsonProperty("include_other")]
		public bool IncludeOther { get; set; }

		/// <summary>
		/// Email and name answers belong to one person, so they are not carried over to a similar
		/// request.
		/// </summary>
		public bool CopyToSimilar {
			get {
				return Kind != "email" &&
				Kind != "name";
			}
		}
	}
}
