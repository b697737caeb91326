/*
 * Holds a locally stored request for product documents, with form answers in a Meta dictionary
 * that is saved as JSON through SerializedMeta. Chosen document ids live in Meta under
 * "documents", and the Set overloads write Meta entries and save by default. Save writes the row
 * and, once Closed is set, submits an Update on a background task, with the badge image attached
 * no more than once. FillSimilar starts a new request from an earlier one using the field rules of
 * an InfoViewConfig.
 */
using System;
using BelroNex.Mono.Model;
using SQLite;
using Newtonsoft.Json;
using System.Collections.Generic;
using BelroNex.Mono;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace SalesApp.Modules.ProductCatalogue
{
	public class DocumentRequest : DBObject<UserData>
	{
		public DocumentRequest () : base ()
		{
		}

		[JsonIgnore]
		public string Topic {
			get;
			set;
		}

		[JsonIgnore]
		public Boolean Closed {
			get;
			set;
		}

		[JsonProperty("created_at")]
		public string Date {
			get;
			set;
		}

		[JsonIgnore]
		public Boolean BadgeUploaded
		{
			get;
			set;
		}

		/// <summary>
		/// The bytes are kept in the base class's binary storage under "Badge", not in the row.
		/// </summary>
		[JsonIgnore]
		[Ignore]
		public IEnumerable<byte> Badge
		{
			get {
				return GetBinary ("Badge");
			}
			set {
				SaveBinary ("Badge", value);
			}
		}

		private List<string> _documents;
		[JsonIgnore]
		[Ignore]
		public List<String> Documents {
			// The list is read once and kept, so Select and UnSelect change it in place and write
			// the same instance back to Meta.
			get { 
				return _documents ?? 
				(_documents = GetList<String> ("documents")) 
				?? new List<string> ();
			}
		}

		[JsonIgnore]
		public IEnumerable<string> SelectedDocuments { get { return Documents; } }

		public Boolean HasSelected(Document doc)
		{
			return Documents.Contains (doc.Id);
		}

		public void Select(Document doc)
		{
			if (!HasSelected (doc)) {
				Documents.Add (doc.Id);
				Set ("documents", Documents);
			}
		}

		public void UnSelect(Document doc)
		{
			if (HasSelected (doc)) {
				Documents.Remove (doc.Id);
				Set ("documents", Documents);
			}
		}

		/// <summary>
		/// Replaces Meta with a copy of the previous entries; keys with no matching field are
		/// copied too, and fields whose CopyToSimilar is false, email and name, are left out.
		/// </summary>
		public void FillSimilar(DocumentRequest previous, InfoViewConfig config)
		{
			Meta = new Dictionary<string, object> ();
			foreach (var kvp in previous.Meta) {
				var field = config.FieldWithId (kvp.Key);
				if (field == null || field.CopyToSimilar) {
					Meta.Add (kvp.Key, kvp.Value);
				}
			}
		}

		/// <summary>
		/// Closed is set before Save so that Save submits an Update; the manager's current request
		/// is then cleared.
		/// </summary>
		public void Submit ()
		{
			Closed = true;
			Date = DateUtils.ToJSONFormat (DateTime.Now);
			Save ();
			Manager.DocumentRequest = null;
		}

		public void Save()
		{
			Manager.Update (this);
			if (Closed)
				Task.Factory.StartNew (() => {
					Update update;
					var badge = Badge;
					// BadgeUploaded is set and saved so a later save of the closed request does
					// not attach the badge again; the lock keeps two saves from both attaching it,
					// and Set from changing Meta while it is serialized.
					lock (this) {
						update = Update.CreateNew (this.Manager, "DocumentRequest", this);
						if (badge != null && !BadgeUploaded) {
							update.AddAttachment ("badge", badge);
							BadgeUploaded = true;
							this.Manager.Update(this);
						}
					}
					update.Submit ();
				});
		}

		[JsonIgnore]
		public String SerializedMeta {
			get {
				return JsonConvert.SerializeObject (Meta);
			}
			set {
				// A null column gives an empty Meta.
				Meta = JsonConvert.DeserializeObject<Dictionary<string, object>> (value ?? "{}");
			}
		}

		[JsonProperty("meta")]
		[Ignore]
		public Dictionary<string, object> Meta {
			get; set;
		}

		public string GetString(string key)
		{
			if (Meta != null && Meta.ContainsKey (key)) {
				return (string)Meta [key];
			} else {
				return null;
			}
		}

		/// <summary>
		/// Only the string "1" is true; a missing key or any other value is false.
		/// </summary>
		public Boolean GetBool(string key)
		{
			return (GetString (key) ?? "0") == "1";
		}

		/// <summary>
		/// After loading from JSON a list is a JArray, so it is converted and stored back without
		/// saving, and later reads find the List directly. A missing key or a value of another type
		/// gives a new empty list.
		/// </summary>
		public List<T> GetList<T>(string key)
		{
			if (Meta == null || !Meta.ContainsKey (key)) {
				return new List<T> ();
			}
			var value = Meta [key];
			if (value is JArray) {
				var arr = value as JArray;
				var list = JsonUtils.Cast<List<T>> (arr);
				if (list != null) {
					Set (key, list, false);
					return list;
				}
			} else if (value is List<T>) {
				return value as List<T>;
			} 
			return new List<T> ();
		}

		/// <summary>
		/// The lock also guards Meta during the serialization in Save.
		/// </summary>
		public void Set(string key, object val, Boolean save = true)
		{
			lock (this) {
				if (Meta == null)
					Meta = new Dictionary<string, object> ();
				Meta [key] = val;
			}
			if (save) {
				Save ();
			}
		}

		/// <summary>
		/// Stores "1" or "0" so GetBool can read it back, and saves.
		/// </summary>
		public void Set(string key, Boolean val)
		{
			Set (key, val ? "1" : "0");
		}
	}
}
