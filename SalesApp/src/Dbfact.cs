/*
 * Local models for articles, groups, kinds and relations received as JSON Things. Each class pairs
 * stored SQLite columns with a meta class that maps JSON keys to properties. The meta class is
 * marked Ignore so it never becomes a column. ThingConverter calls UnpackMeta, which copies the
 * meta values into the stored columns and requires JsonMeta to be non-null. Articles also take
 * image and thumbnail URLs from named attachments.
 */
using SQLite;
using Newtonsoft.Json;

namespace SalesApp
{
	public class DbfactArticle : Thing, IHasNameField
	{
		/// <summary>
		/// Indexed columns here (Name, ArtCode) get SQLite indexes, for lookups and searches by
		/// these values.
		/// </summary>
		[Indexed]
		public string Name { get; set; }
		[Indexed]
		public string ArtCode { get; set; }
		public string DbfactGroupName { get; set; }
		public string DbfactKindName { get; set; }
		public string Sequence { get; set; }
		public string Description2 { get; set; }
		public string Description3 { get; set; }
		public string Description4 { get; set; }
		public string Status { get; set; }
		public string ItemNumber { get; set; }
		/// <summary>
		/// Stock, prices and the expected date are kept as the text received, not parsed into
		/// numbers or dates.
		/// </summary>
		public string Stock { get; set; }
		public string NominalStock { get; set; }
		public string StorePriceExcl { get; set; }
		public string ExpectedDate { get; set; }

		[JsonProperty("meta"), Ignore]
		public DbfactArticleMeta JsonMeta { get; set; }
		public string ImageUrl { get; set; }
		public string ThumbnailUrl { get; set; }

		internal override void UnpackMeta()
		{
			Name = JsonMeta.Name;
			ArtCode = JsonMeta.ArtCode;
			DbfactGroupName = JsonMeta.DbfactGroupName;
			DbfactKindName = JsonMeta.DbfactKindName;
			Sequence = JsonMeta.Sequence;
			Description2 = JsonMeta.Description2;
			Description3 = JsonMeta.Description3;
			Description4 = JsonMeta.Description4;
			Status = JsonMeta.Status;
			ItemNumber = JsonMeta.ItemNumber;
			Stock = JsonMeta.Stock;
			NominalStock = JsonMeta.NominalStock;
			StorePriceExcl = JsonMeta.StorePriceExcl;
			ExpectedDate = JsonMeta.ExpectedDate;
			// Attachments are optional, so each role is read only when the dictionary exists and
			// has that key. Otherwise the URL keeps its previous value.
			if (JsonAttachments != null && JsonAttachments.ContainsKey("image"))
			{
				ImageUrl = JsonAttachments["image"].Url;
			}
			if (JsonAttachments != null && JsonAttachments.ContainsKey("thumbnail"))
			{
				ThumbnailUrl = JsonAttachments["thumbnail"].Url;
			}
		}

		/// <summary>
		/// Returns 25 for "image" and 75 for "thumbnail". Other roles fall back to the base value,
		/// 0.
		/// </summary>
		public override int PriorityFor(string role, Attachment attachment)
		{
			if (role == "image") { return 25; }
			if (role == "thumbnail") { return 75; }
			return base.PriorityFor(role, attachment);
		}
	}

	public class DbfactArticleMeta
	{
		[JsonProperty("name")]
		public string Name { get; set; }
		/// <summary>
		/// The JSON key "artNumber" fills ArtCode, and "group" and "kind" fill the group and kind
		/// names.
		/// </summary>
		[JsonProperty("artNumber")]
		public string ArtCode { get; set; }
		[JsonProperty("group")]
		public string DbfactGroupName { get; set; }
		[JsonProperty("kind")]
		public string DbfactKindName { get; set; }
		[JsonProperty("sequence")]
		public string Sequence { get; set; }
		[JsonProperty("description2")]
		public string Description2 { get; set; }
		[JsonProperty("description3")]
		public string Description3 { get; set; }
		[JsonProperty("description4")]
		public string Description4 { get; set; }
		[JsonProperty("status")]
		public string Status { get; set; }
		[JsonProperty("itemNumber"), Indexed]
		public string ItemNumber { get; set; }
		[JsonProperty("stock")]
		public string Stock { get; set; }
		[JsonProperty("nominalStock")]
		public string NominalStock { get; set; }
		[JsonProperty("storePriceExcl")]
		public string StorePriceExcl { get; set; }
		[JsonProperty("expectedDate")]
		public string ExpectedDate { get; set; }
	}

	public class DbfactGroup : Thing, IHasNameField
	{
		[JsonProperty("meta"), Ignore]
		public DbfactGroupMeta JsonMeta { get; set; }
		[Indexed]
		public string Name { get; set; }
		public string DbfactGroupName { get; set; }
		public int ArticleCount { get; set; }
		public string KindsLabel { get; set; }

		internal override void UnpackMeta()
		{
			Name = JsonMeta.Name;
			DbfactGroupName = JsonMeta.DbfactGroupName;
			ArticleCount = JsonMeta.ArticleCount;
			KindsLabel = JsonMeta.KindsLabel;
		}
	}

	public class DbfactGroupMeta
	{
		[JsonProperty("name")]
		public string Name { get; set; }
		/// <summary>
		/// The group's "code" key fills DbfactGroupName, separate from its display Name.
		/// </summary>
		[JsonProperty("code")]
		public string DbfactGroupName { get; set; }
		/// <summary>
		/// Must be a JSON number; Json.NET converts it to int.
		/// </summary>
		[JsonProperty("articleCount")]
		public int ArticleCount { get; set; }
		[JsonProperty("kindsLabel")]
		public string KindsLabel { get; set; }
	}

	public class DbfactKind : Thing, IHasNameField
	{
		public string Name { get; set; }

		[JsonProperty("meta"), Ignore]
		public DbfactKindMeta JsonMeta { get; set; }
		public string DbfactKindName { get; set; }
		public int ArticleCount { get; set; }

		internal override void UnpackMeta()
		{
			Name = JsonMeta.Name;
			DbfactKindName = JsonMeta.DbfactKindName;
			ArticleCount = JsonMeta.ArticleCount;
		}
	}

	public class DbfactKindMeta
	{
		[JsonProperty("name")]
		public string Name { get; set; }
		/// <summary>
		/// As with groups, the kind's "code" key fills DbfactKindName.
		/// </summary>
		[JsonProperty("code")]
		public string DbfactKindName { get; set; }
		[JsonProperty("articleCount")]
		public int ArticleCount { get; set; }
	}

	public class DbfactRelation : Thing, IHasNameField
	{
		[Indexed]
		public string Name { get; set; }
		public string LastName { get; set; }
		public string RelNumber { get; set; }
		public string VATNumber { get; set; }
		public string PaymentTerms { get; set; }
		/// <summary>
		/// PostalCode and City are indexed alongside Name, for location-based lookups of relations.
		/// </summary>
		[Indexed]
		public string PostalCode { get; set; }
		[Indexed]
		public string City { get; set; }

		[JsonProperty("meta"), Ignore]
		public DbfactRelationMeta JsonMeta { get; set; }

		internal override void UnpackMeta()
		{
			Name = JsonMeta.Name;
			LastName = JsonMeta.LastName;
			RelNumber = JsonMeta.RelNumber;
			VATNumber = JsonMeta.VATNumber;
			PaymentTerms = JsonMeta.PaymentTerms;
			PostalCode = JsonMeta.PostalCode;
			City = JsonMeta.City;
		}
	}

	public class DbfactRelationMeta
	{
		/// <summary>
		/// Key names differ from property names here: "relNummer" fills RelNumber and
		/// "ondernemingsnummer" fills VATNumber.
		/// </summary>
		[JsonProperty("relNummer")]
		public string RelNumber { get; set; }
		[JsonProperty("name")]
		public string Name { get; set; }
		[JsonProperty("lastName")]
		public string LastName { get; set; }
		[JsonProperty("paymentTerms")]
		public string PaymentTerms { get; set; }
		[JsonProperty("ondernemingsnummer")]
		public string VATNumber { get; set; }
		[JsonProperty("postalCode")]
		public string PostalCode { get; set; }
		[JsonProperty("city")]
		public string City { get; set; }
	}
}
