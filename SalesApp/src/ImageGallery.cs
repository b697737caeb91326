/*
 * ImageGallery is a named Thing whose images are its child ImageGalleryImage Things, loaded lazily
 * and cached. A gallery counts as downloaded when each image's file is downloaded. Each image
 * takes its MIME type and URLs from attachments and builds a temporary file name from its Id.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using SQLite;
using System.Linq;

namespace SalesApp
{
	public class ImageGallery : Thing, IHasNameField
	{
		List<ImageGalleryImage> images;

		public string Name { get; set; }

		[JsonProperty("meta"), Ignore]
		public ImageGalleryMeta JsonMeta { get; set; }

		internal override void UnpackMeta()
		{
			// Unlike the other classes, this UnpackMeta allows a missing meta object and keeps the
			// old name.
			if (JsonMeta != null)
			{
				Name = JsonMeta.Name;
			}
		}

		[Ignore]
		public List<ImageGalleryImage> Images
		{
			get
			{
				// Children are loaded on first read and cached. Later child changes are not seen
				// until the setter replaces or clears the cache.
				if (images == null)
				{
					images = Children<ImageGalleryImage>();
				}
				return images;
			}
			set
			{
				images = value;
			}
		}

		public bool Downloaded
		{
			get
			{
				// All returns true for an empty sequence, so a gallery with no images counts as
				// downloaded.
				return Images.All(i => i.Downloaded);
			}
		}
	}
		
	public class ImageGalleryMeta
	{
		[JsonProperty("name")]
		public string Name { get; set; }
	}

	public class ImageGalleryImage : Thing, IPreviewDocument, IHasNameField
	{
		public string Mime { get; set; }
		public string Name { get; set; }
		public string FileUrl { get; set; }
		public string ThumbnailUrl { get; set; }

		[Ignore, JsonProperty("meta")]
		public ImageGalleryImageMeta JsonMeta { get; set; }

		public override int PriorityFor(string role, Attachment attachment)
		{
			if (role == "thumbnail") { return 25; }
			return base.PriorityFor(role, attachment);
		}

		internal override void UnpackMeta()
		{
			Name = JsonMeta.Name;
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
			get
			{
				// An image without a file attachment has no FileUrl and reports not downloaded.
				if (FileUrl == null) { return false; }
				return Manager.AppData.Downloads.IsDownloaded(FileUrl);
			}
		}

		public string TempName
		{
			get
			{
				// Requires Mime to be non-null and at least as long as "image/". For example, Id
				// "a1" with "image/jpeg" gives "a1.jpeg".
				return String.Format("{0}.{1}", Id, Mime.Substring("image/".Length));
			}
		}
	}

	public class ImageGalleryImageMeta
	{
		[JsonProperty("name")]
		public string Name { get; set; }
	}
}
