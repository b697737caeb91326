/*
 * Represents a subscribed topic stored per user, with branding assets exposed as attachments and a
 * root view looked up lazily by id. Branding is kept out of the table and persisted as JSON
 * through SerializedBranding. Asset downloads go through the app data's download repository, or
 * give a failed download when the named asset has no URL. Subscribe posts a code to the backend
 * and yields the topic id. Remove queues an unsubscribe update, then deletes the local record.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using BelroNex.DownloadRepository;
using BelroNex.Mono.Model;
using Newtonsoft.Json;
using SQLite;

namespace SalesApp
{
	public class Topic : DBObject<UserData>, IHasAttachments
	{
		[Indexed, JsonProperty("name")]
		public string Name { get; set; }

		[JsonProperty("view")]
		public string View { get; set; }

		/// <summary>
		/// Cache for RootView, filled on first access and never refreshed, so a later change to
		/// View is not seen by this instance.
		/// </summary>
		private View rootView;
		
		public Dictionary<string, Attachment> JsonAttachments => Branding?.Assets;

		public bool SyncDone { get; set; }

		public string LastActive { get; set; }
		
		public void MarkActive()
		{
			// Stores UTC ticks as a decimal string, then saves at once.
			this.LastActive = DateTime.UtcNow.Ticks.ToString();
			Save();
		}

		public Topic()
		{
			// A new topic starts with non-null branding; a null serialized value becomes "{}" and
			// so also gives an empty branding.
			Branding = new TopicBranding();
		}
		
		[JsonIgnore]
		public string SerializedBranding
		{
			get { return JsonConvert.SerializeObject(Branding); }
			set
			{
				if (value == null)
				{
					value = "{}";
				}
				Branding = JsonConvert.DeserializeObject<TopicBranding>(value);
			}
		}

		public bool CanBeDisplayed => SyncDone;

		public void Save()
		{
			Manager.Update(this);
		}

		public View RootView
		{
			get
			{
				if (rootView == null)
				{
					rootView = Manager.Get<View>(View);
				}
				return rootView;
			}
		}
		
		public bool HasBranding => Branding != null;

		/// <summary>
		/// True only if the branding, its asset map, the named key and that asset's URL are all
		/// present.
		/// </summary>
		bool HasBrandingAsset(string name)
		{
			if (!HasBranding)
			{
				return false;
			}
			if (Branding.Assets == null)
			{
				return false;
			}
			if (!Branding.Assets.ContainsKey(name))
			{
				return false;
			}
			return Branding.Assets[name].Url != null;
		}

		public void Attach(Attachment attachment, Stream stream)
		{
			throw new Exception("Deprecated");
		}

		/// <summary>
		/// Accepts roles prefixed with the root view's kind or "Global-"; e.g. with kind
		/// ProductCatalogue, "ProductCatalogue-background" passes. RootView must resolve to a view.
		/// </summary>
		public bool FilterAttachment(string role, Attachment attachment)
		{
			return role.StartsWith($"{RootView.Kind}-") || role.StartsWith("Global-");
		}

		/// <summary>
		/// Every attachment gets the same priority, 100.
		/// </summary>
		public int PriorityFor(string role, Attachment attachment)
		{
			return 100;
		}

		[JsonProperty("branding"), Ignore]
		public TopicBranding Branding { get; set; }

		const string BRANDING_PC_BACKGROUND = "ProductCatalogue-background";
		const string BRANDING_PC_HEADER_LOGO = "ProductCatalogue-header_logo";
		
		
		/// <summary>
		/// A missing asset gives a failed download carrying the message, so callers always get a
		/// task.
		/// </summary>
		Task<Download> AssetDownload(string name, string message)
		{
			if (!HasBrandingAsset(name))
			{
				return Download.Failed(message);
			}
			var url = Branding.Assets[name].Url;
			return Manager.AppData.Downloads.Get(url);
		}

		public Task<Download> ProductCatalogueBackground => AssetDownload(BRANDING_PC_BACKGROUND, "No background set");
		public Task<Download> ProductCatalogueHeaderLogo => AssetDownload(BRANDING_PC_HEADER_LOGO, "No header logo set");
		
		
		public static Task<string> Subscribe(UserData userData, string code)
		{
			var request = new SubscribeRequest
			{
				Code = code
			};
			return userData
				.AppData
				.Backend
				.Post(userData.User, "api/topics/subscribe", request)
				.ContinueWith(task =>
				{
					// If the post faulted, reading Result throws here and faults the returned
					// task; a null decoded response gives a null id.
					var response = task.Result.DecodeJson<SubscribeResponse>();
					return response == null ? null : response.Id;
				});
		}

		public void Remove()
		{
			// The unsubscribe request carries this topic's id and is submitted before the local
			// delete.
			Update.CreateNew(Manager, "UnsubscribeTopic", new UnsubscribeRequest { Id = Id}).Submit();
			Manager.Delete(this);
		}
		
		class SubscribeRequest
		{
			[JsonProperty("id")]
			public string Id { get; set; }
			
			[JsonProperty("code")]
			public string Code { get; set; }
		}

		class SubscribeResponse
		{
			[JsonProperty("success")]
			public bool Success { get; set; }
			
			[JsonProperty("id")]
			public string Id { get; set; }
		}
		
		class UnsubscribeRequest
		{
			[JsonProperty("id")]
			public string Id { get; set; }
		}

		/// <summary>
		/// Explicit interface member that maps the attachment interface's id onto the stored Id.
		/// </summary>
		string IHasAttachments.Id
		{
			get { return Id; }
			set { Id = value; }
		}
	}
	
	

	/// <summary>
	/// Branding settings keyed by the server's JSON names; all style values stay as unparsed
	/// strings.
	/// </summary>
	public class TopicBranding
	{
		[JsonProperty("assets")]
		public Dictionary<string, Attachment> Assets { get; set; }
		
		[JsonProperty("ProductCatalogue-category_table_selection_color")]
		public string ProductCatalogueCategoryTableSelectionColor { get; set; }
		
		[JsonProperty("ProductCatalogue-category_table_selection_font_color")]
		public string ProductCatalogueCategoryTableSelectionFontColor { get; set; }
		
		[JsonProperty("ProductCatalogue-category_table_background_color")]
		public string ProductCatalogueCategoryTableBackgroundColor { get; set; }
		
		[JsonProperty("ProductCatalogue-category_table_font_color")]
		public string ProductCatalogueCategoryTableFontColor { get; set; }
		
		[JsonProperty("ProductCatalogue-category_table_row_height")]
		public string ProductCatalogueCategoryTableRowHeight { get; set; }
		
		[JsonProperty("ProductCatalogue-category_table_separator_color")]
		public string ProductCatalogueCategorySeparatorColor { get; set; }
		
		[JsonProperty("ProductCatalogue-category_table_top_separator_color")]
		public string ProductCatalogueCategoryTopSeparatorColor { get; set; }
		
		[JsonProperty("ProductCatalogue-category_table_bottom_separator_color")]
		public string ProductCatalogueCategoryBottomSeparatorColor { get; set; }
		
		[JsonProperty("ProductCatalogue-category_table_label_shadow")]
		public string ProductCatalogueCategoryTableLabelShadow { get; set; }
		
		[JsonProperty("ProductCatalogue-product_table_selection_color")]
		public string ProductCatalogueProductTableSelectionColor { get; set; }
		
		[JsonProperty("ProductCatalogue-product_table_background_color")]
		public string ProductCatalogueProductTableBackgroundColor { get; set; }
		
		[JsonProperty("ProductCatalogue-product_table_row_height")]
		public string ProductCatalogueProductTableRowHeight { get; set; }
		
		[JsonProperty("ProductCatalogue-product_table_font_color")]
		public string ProductCatalogueProductTableFontColor { get; set; }
	}
}
