/*
 * Holds a link record created for the kind "UrlDocument". UnpackMeta copies the name and link from
 * meta, and the preview image URL from attachments.
 */
using Newtonsoft.Json;
using SQLite;

namespace SalesApp
{
	public class UrlDocument : Thing, IHasNameField
	{
		public string Name { get; set; }
		public string Url { get; set; }
		public string ImageUrl { get; set; }

		[Ignore, JsonProperty("meta")]
		public UrlDocumentMeta JsonMeta { get; set; }

		/// <summary>
		/// Throws if meta is missing. ImageUrl keeps its earlier value when the role is absent.
		/// </summary>
		internal override void UnpackMeta()
		{
			Name = JsonMeta.Name;
			Url = JsonMeta.Url;
			// The preview image uses the "urlimage" attachment role, not "image" or "thumbnail".
			if (JsonAttachments != null && JsonAttachments.ContainsKey("urlimage"))
			{
				ImageUrl = JsonAttachments["urlimage"].Url;
			}
		}

		public override int PriorityFor(string role, Attachment attachment)
		{
			// Only the urlimage role gets 75, and every other role gets the base value of 0.
			if (role == "urlimage") { return 75; }
			return base.PriorityFor(role, attachment);
		}
	}

	public class UrlDocumentMeta
	{
		[JsonProperty("name")]
		public string Name { get; set; }
		[JsonProperty("url")]
		public string Url { get; set; }
	}
}
