/*
 * Holds a locally stored order of article lines for a customer that is sent to the server once
 * closed. Items is kept out of the SQLite row and stored as JSON through SerializedMeta. Set and
 * DeleteOrderItem edit the lines, and Save writes the row; once Closed is set, every Save also
 * queues an Update that carries the order as JSON. Submit closes the order, stamps its date and
 * detaches it from the manager.
 */
using System;
using BelroNex.Mono.Model;
using SQLite;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SalesApp
{
	public class DbfactOrderRequest : DBObject<UserData>
	{
		public DbfactOrderRequest () : base ()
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

		[Indexed]
		[JsonProperty("customerId")]
		public string CustomerId {
			get;
			set;
		}

		[JsonProperty("created_at")]
		public string Date {
			get;
			set;
		}

		[JsonIgnore]
		public String SerializedMeta {
			// Items is marked Ignore for SQLite, so this JSON text is the column that stores the
			// lines.
			get {
				return JsonConvert.SerializeObject (Items);
			}
			set {
				// A null stored value, or the text "null" of an order saved without items, is read
				// as an empty list, so Items is not null after loading.
				Items = JsonConvert.DeserializeObject<List<OrderItem> > (value ?? "[]") ?? new List<OrderItem> ();
			}
		}

		[JsonProperty("items")]
		[Ignore]
		public List<OrderItem> Items {
			get; set;
		}

		[JsonProperty("note")]
		public string Note {
			get;
			set;
		}

		[JsonProperty("paymentTerms")]
		public string PaymentTerms {
			get;
			set;
		}

		/// <summary>
		/// Updates the first line with a matching article id in place, keeping its LineId;
		/// otherwise appends a line with a new GUID LineId. Nothing is saved here.
		/// </summary>
		public void Set(string articleId, int quantity, string articlePrice)
		{
			if (Items == null)
				Items = new List<OrderItem> ();

			bool existing = false;
			foreach (var item in Items) {
				if( item.ArticleId == articleId ) {
					existing = true;
					item.Quantity = quantity;
					item.ArticlePrice = articlePrice;
					break;
				}
			}

			if(!existing){
				Items.Add(new OrderItem () { ArticleId = articleId, Quantity = quantity, ArticlePrice = articlePrice, LineId = Guid.NewGuid().ToString()});
			}
		}


		/// <summary>
		/// Removes only the first line for the article and saves only when a line was removed.
		/// </summary>
		public Boolean DeleteOrderItem(DbfactArticle article)
		{
			if (Items == null) {
				return false;
			}
			var index = Items.FindIndex (orderItem => orderItem.ArticleId == article.Id);
			if (index != -1) {
				Items.RemoveAt (index);
				Save ();
				return true;
			} else {
				return false;
			}
		}

		/// <summary>
		/// Sums SubTotal over all lines; an empty list gives 0.
		/// </summary>
		[JsonIgnore]
		[Ignore]
		public float Total {
			get { 
				float total = 0;
				for (var i = 0; i < this.Items.Count; i++) {
					total = total + Items [i].SubTotal;
				}
				return total;
			}
		}
			
		/// <summary>
		/// Each save of a closed order creates and submits a separate Update on a background task.
		/// </summary>
		public void Save ()
		{
			Manager.Update (this);
			if (Closed)
				Task.Factory.StartNew (() =>  {
					var update = Update.CreateNew (this.Manager, "DbfactOrderRequest", this);
					update.Submit ();
				});
		}

		public OrderItem GetOrderItemForArticle(DbfactArticle article) {
			return Items.Find (orderItem => orderItem.ArticleId == article.Id);
		}

		/// <summary>
		/// Closed must be set before Save so that Save queues the Update; the manager's current
		/// order is then cleared.
		/// </summary>
		public void Submit ()
		{
			Closed = true;
			Date = DateUtils.ToJSONFormat (DateTime.Now);
			Save ();
			Manager.DbfactOrderRequest = null;
		}

		/// <summary>
		/// Saving right away sends a new Update if the order is already closed.
		/// </summary>
		public void ClearOrderedItemsAndNote ()
		{
			Items.Clear ();
			Note = String.Empty;
			Save ();
		}
	}

	public class OrderItem
	{
		public OrderItem ()
		{
		}

		[JsonProperty("quantity")]
		public int Quantity {
			get; set;
		}

		[JsonProperty("articleObjectId")]
		public string ArticleId {
			get; set;
		}

		[JsonProperty("articlePrice")]
		public string ArticlePrice {
			get; set;
		}

		[JsonProperty("lineId")]
		public string LineId {
			get; set;
		}

		[JsonIgnore]
		public float SubTotal {
			get { 
				// Prices are parsed with Belgian Dutch rules, comma decimal and dot thousands:
				// "1.234,50" with Quantity 2 gives 2469. Text that cannot be parsed leaves price
				// at 0, so the line adds nothing.
				var style = System.Globalization.NumberStyles.AllowDecimalPoint
					| System.Globalization.NumberStyles.AllowLeadingWhite
					| System.Globalization.NumberStyles.AllowTrailingWhite
					| System.Globalization.NumberStyles.AllowLeadingSign
					| System.Globalization.NumberStyles.AllowTrailingSign
					| System.Globalization.NumberStyles.AllowCurrencySymbol
					| System.Globalization.NumberStyles.AllowThousands;
				var provider = System.Globalization.CultureInfo.CreateSpecificCulture ("nl-BE");
				float price = 0f;
				float.TryParse (ArticlePrice, style, provider, out price);				
				return Quantity * price;
			}
		}
	}
}
