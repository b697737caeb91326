/*
 * ThingConverter makes Json.NET create the concrete Thing subclass named by the JSON "kind" field,
 * then calls UnpackMeta on the object through Unpack.
 */
using System;
using BelroNex.Mono;
using Newtonsoft.Json.Linq;

namespace SalesApp
{
	public class ThingConverter : JsonCreationConverter<Thing>
	{
		protected override Thing Create(Type objectType, JObject jObject)
		{
			var jKind = jObject["kind"];
			// A Thing without "kind" cannot be typed, so reading it fails with a
			// JsonReaderException.
			if (jKind == null)
			{
				throw new Newtonsoft.Json.JsonReaderException("Missing kind field on Thing");
			}

			var kind = jKind.ToString();
			// The match is exact and case-sensitive. Any other kind logs a warning and becomes a
			// plain Thing, whose UnpackMeta only logs.
			switch (kind)
			{
				case "Broadcast":
					return new Broadcast();
				case "Category":
					return new Category();
				case "Document":
					return new Document();
				case "UrlDocument":
					return new UrlDocument();
				case "ImageGallery":
					return new ImageGallery();
				case "ImageGalleryImage":
					return new ImageGalleryImage();
				case "Product":
					return new Product();
				case "DbfactArticle":
					return new DbfactArticle();
				case "DbfactGroup":
					return new DbfactGroup();
				case "DbfactKind":
					return new DbfactKind();
				case "DbfactRelation":
					return new DbfactRelation();
				default:
					Logger.Warning("ThingConverter", "Could not found class for type '{0}'", kind);
					return new Thing();
			}
		}

		protected override void Unpack(Thing obj)
		{
			obj.UnpackMeta();
		}
	}
}
