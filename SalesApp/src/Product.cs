/*
 * Holds a product record that ThingConverter creates for the kind "Product". After
 * deserialization, UnpackMeta copies the meta text fields and the image and thumbnail URLs into
 * stored columns. The child lists are read back from storage through the Children helpers in
 * Thing.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using SQLite;

namespace SalesApp
{
	public class Product : Thing
	{
		public string Name { get; set; }
		public string Subtitle { get; set; }
		public string Benefits { get; set; }

		[Ignore, JsonProperty("meta")]
		public ProductMeta JsonMeta { get; set; }
		public string ImageUrl { get; set; }
		public string ThumbnailUrl { get; set; }

		/// <summary>
		/// Needs a non-null JsonMeta. A missing attachment role leaves its URL at the earlier
		/// value.
		/// </summary>
		internal override void UnpackMeta()
		{
			Name = JsonMeta.Name;
			Subtitle = JsonMeta.Subtitle;
			Benefits = JsonMeta.Benefits;
			if (JsonAttachments != null && JsonAttachments.ContainsKey("image"))
			{
				ImageUrl = JsonAttachments["image"].Url;
			}
			if (JsonAttachments != null && JsonAttachments.ContainsKey("thumbnail"))
			{
				ThumbnailUrl = JsonAttachments["thumbnail"].Url;
			}
		}

		public override int PriorityFor(string role, Attachment attachment)
		{
			// Both roles get the same value of 75, and other roles fall back to the base value of
			// 0.
			if (role == "image") { return 75; }
			if (role == "thumbnail") { return 75; }
			return base.PriorityFor(role, attachment);
		}

		/// <summary>
		/// Queried again on every access, so each read hits storage.
		/// </summary>
		public List<Document> Documents
		{
			get
			{
				return Children<Document>();
			}
		}

		/// <summary>
		/// Child ids that match no loaded Document, ImageGallery or UrlDocument are logged and
		/// skipped.
		/// </summary>
		public List<Thing> MediaFiles
		{
			get
			{
				// Mixed children are returned in the parent's child-id order, not grouped by type.
				return Children<Document, ImageGallery, UrlDocument>();
			}
		}
	}

	public class ProductMeta
	{
		[JsonProperty("name")]
		public string Name { get; set; }
		[JsonProperty("subtitle")]
		public string Subtitle { get; set; }
		[JsonProperty("benefits")]
		public string Benefits { get; set; }
	}
}
