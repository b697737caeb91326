/*
 * Document is a file-backed Thing: name, language list and share flag come from JSON meta, while
 * the MIME type and URLs come from the "file" and "thumbnail" attachments. Languages are kept as a
 * JSON string so SQLite can store them. TempName derives a local file name from the MIME type, and
 * LanguageVariant picks a variant matching the app's current language.
 */
using System;
using Newtonsoft.Json;
using SQLite;
using System.Collections.Generic;
using BelroNex.Mono;

namespace SalesApp
{
	public class Document : Thing, IPreviewDocument, IHasNameField
	{
		public string Name { get; set; }
		public string Mime { get; set; }
		public bool DisableShare { get; set; }

		/// <summary>
		/// JSON array text behind Languages, for example ["en","fr"].
		/// </summary>
		public string SerializedLanguages { get; set; }

		public string FileUrl { get; set; }
		public string ThumbnailUrl { get; set; }

		public override int PriorityFor(string role, Attachment attachment)
		{
			// Gives thumbnails 25; every other role uses the base value, 0.
			if (role == "thumbnail") { return 25; }
			return base.PriorityFor(role, attachment);
		}

		[Ignore]
		public List<string> Languages
		{
			// Each read deserializes a new list, so changing the returned list does not change
			// what is stored; assign the property to save changes. Null or empty text gives an
			// empty list.
			get
			{
				if (SerializedLanguages == null || SerializedLanguages == "")
				{
					return new List<string>();
				}
				return JsonConvert.DeserializeObject<List<string>>(SerializedLanguages);
			}
			set
			{
				// Assigning null leaves the stored value unchanged instead of clearing it.
				if (value == null)
				{
					return;
				}
				SerializedLanguages = JsonConvert.SerializeObject(value);
			}
		}

		[Ignore, JsonProperty("meta")]
		public DocumentMeta JsonMeta { get; set; }

		/// <summary>
		/// Mime is set from the file attachment, not from meta, and the URLs keep their old values
		/// when an attachment is absent.
		/// </summary>
		internal override void UnpackMeta()
		{
			Name = JsonMeta.Name;
			Languages = JsonMeta.Languages;
			DisableShare = JsonMeta.DisableShare;
			if (JsonAttachments != null && JsonAttachments.ContainsKey("file"))
			{
				Mime = JsonAttachments["file"].Mime;
				FileUrl = JsonAttachments["file"].Url;
			}
			if (JsonAttachments != null && JsonAttachments.ContainsKey("thumbnail"))
			{
				ThumbnailUrl = JsonAttachments["thumbnail"].Url;
			}
		}

		[Ignore, JsonIgnore]
		public bool Downloaded
		{
			get { return Manager.AppData.Downloads.IsDownloaded(FileUrl); }
		}

		/// <summary>
		/// Maps the MIME type to a file name. For example, "application/pdf" gives "document.pdf",
		/// "image/png" gives "image.png" and "video/mp4" gives "video.mp4". Null gives "preview",
		/// and any other type also gives "preview" after a warning.
		/// </summary>
		public string TempName
		{
			get
			{
				if (Mime == null)
				{
					return "preview";
				}
				if (Mime == "application/pdf")
				{
					return "document.pdf";
				}
				if (Mime.StartsWith("image/"))
				{
					return String.Format("image.{0}", Mime.Substring("image/".Length));
				}
				if (Mime.StartsWith("video/"))
				{
					return String.Format("video.{0}", Mime.Substring("video/".Length));
				}
				Logger.Warning("Document", "Got unknown mime type '{0}'", Mime);
				return "preview";
			}
		}

		/// <summary>
		/// Returns the first variant whose languages include Manager.CurrentLanguage, or this
		/// document when none match or there are no variants. Every entry in Variants must be a
		/// Document, or the loop's cast throws.
		/// </summary>
		public Document LanguageVariant(string language)
		{
			Document document = this;
			if (document.Variants != null)
			{
				foreach (Document variant in document.Variants)
				{
					if (variant.Languages.Contains(Manager.CurrentLanguage))
					{
						document = variant;
						break;
					}
				}
			}
			return document;
		}
	}

	public class DocumentMeta
	{
		[JsonProperty("name")]
		public string Name { get; set; }
		[JsonProperty("mime")]
		public string Mime { get; set; }
		[JsonProperty("languages")]
		public List<string> Languages { get; set; }
		[JsonProperty("disable_share")]
		public bool DisableShare { get; set; }
	}
}
