/*
 * Tests the document and order requests of a logged-in user with an active topic. It checks that
 * selections and items persist when the cached request is set to null and read again. It checks
 * that FillSimilar copies every field except those of name or email kind. It checks that order
 * prices parse with a comma as the decimal mark and a dot for thousands.
 */
using Newtonsoft.Json;
using SalesApp.Modules.ProductCatalogue;
using Xunit;

namespace SalesApp.Tests.Core
{
	public class RequestTests
	{
		[Fact]
		public void DocumentSelectionSurvivesAReload()
		{
			var userData = CoreSession.WithTopic();
			var request = userData.DocumentRequest;
			Assert.True(userData.Exists<DocumentRequest>(request.Id));
			Document d1 = new Document { Id = "d1" }, d2 = new Document { Id = "d2" }, d3 = new Document { Id = "d3" };
			// d1 is selected a second time. The reload expects d1 and d3 in the order first
			// selected, so a repeated Select must leave a single d1 and must not toggle it off.
			foreach (var doc in new[] { d1, d2, d3, d1 })
			{
				request.Select(doc);
				userData.Exists<DocumentRequest>(request.Id); // lets the queued save read the list before it changes again
			}
			request.UnSelect(d2);

			// Setting the property to null drops the cached request, so the getter loads the
			// request again from the store.
			userData.DocumentRequest = null;
			var reloaded = userData.DocumentRequest;
			Assert.NotSame(request, reloaded);
			Assert.Equal(request.Id, reloaded.Id);
			Assert.Equal(new[] { "d1", "d3" }, reloaded.SelectedDocuments);
			Assert.True(reloaded.HasSelected(d3));
			Assert.False(reloaded.HasSelected(d2));
		}

		[Fact]
		public void FillSimilarLeavesOutNameAndEmail()
		{
			var userData = CoreSession.WithTopic();
			var config = JsonConvert.DeserializeObject<InfoViewConfig>(@"{""sections"":[{""fields"":[
				{""id"":""email"",""kind"":""email""},{""id"":""name"",""kind"":""name""},{""id"":""comment"",""kind"":""text""}]}]}");
			var previous = userData.DocumentRequest;
			Assert.True(userData.Exists<DocumentRequest>(previous.Id));
			previous.Set("email", "a@b.example", false);
			previous.Set("name", "Ann", false);
			previous.Set("comment", "fair", false);
			// "company" is not among the config's fields and is still copied. Only fields whose
			// kind is name or email are left out.
			previous.Set("company", "ACME", false);
			previous.Submit();

			var next = userData.DocumentRequest;
			// After Submit the getter gives a new request with a new id instead of the submitted
			// one.
			Assert.NotEqual(previous.Id, next.Id);
			Assert.True(userData.Exists<DocumentRequest>(next.Id));
			next.FillSimilar(previous, config);
			Assert.Null(next.GetString("email"));
			Assert.Null(next.GetString("name"));
			Assert.Equal("fair", next.GetString("comment"));
			Assert.Equal("ACME", next.GetString("company"));
		}

		[Fact]
		public void OrderTotalsNlBePricesAndDeletesItems()
		{
			var userData = CoreSession.WithTopic();
			var order = userData.DbfactOrderRequest;
			Assert.True(userData.Exists<DbfactOrderRequest>(order.Id));
			// Setting a1 again replaces its quantity, leaving two items. Worked total: a1 is 3 ×
			// 1,50 = 4.5 and a2 is 1 × 1.234,50 = 1234.5, giving 1239.
			order.Set("a1", 2, "1,50");
			order.Set("a2", 1, "1.234,50");
			order.Set("a1", 3, "1,50");
			Assert.Equal(2, order.Items.Count);
			Assert.Equal(1239f, order.Total);

			Assert.True(order.DeleteOrderItem(new DbfactArticle { Id = "a2" }));
			// The second delete of the same article finds no item and returns false.
			Assert.False(order.DeleteOrderItem(new DbfactArticle { Id = "a2" }));
			Assert.Equal(4.5f, order.Total);

			userData.DbfactOrderRequest = null;
			var reloaded = userData.DbfactOrderRequest;
			Assert.Equal(order.Id, reloaded.Id);
			Assert.Equal("a1", Assert.Single(reloaded.Items).ArticleId);
			Assert.Equal(4.5f, reloaded.Total);
		}

		[Fact]
		public void AnOrderSavedBeforeAnyItemReloadsEmpty()
		{
			var userData = CoreSession.WithTopic();
			// The order is stored with no items. The reload must still give a total of 0 and no
			// item for any article, and clearing must work on the empty list.
			userData.Add(new DbfactOrderRequest { Id = "o1", Topic = "t1" });
			Assert.True(userData.Exists<DbfactOrderRequest>("o1"));

			var reloaded = userData.DbfactOrderRequest;
			Assert.Equal("o1", reloaded.Id);
			Assert.Equal(0f, reloaded.Total);
			Assert.Null(reloaded.GetOrderItemForArticle(new DbfactArticle { Id = "a1" }));
			reloaded.ClearOrderedItemsAndNote();
			Assert.Empty(reloaded.Items);
		}
	}
}
