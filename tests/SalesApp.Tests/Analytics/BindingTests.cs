/*
 * Checks that calls on the analytics binding's tracker arrive, field by field, as JSON lines in
 * the hit log that the dispatch service appends to. Each test starts from a fresh home, opens a
 * session and queues hits, then dispatches and parses the log. The order of the lines matches the
 * order in which the hits were tracked.
 */
using System;
using System.Linq;
using System.Text.Json;
using Android.App;
using Com.Google.Android.Apps.Analytics;
using Xunit;

namespace SalesApp.Tests.Analytics
{
    /// <summary>The analytics binding's calls reach the analytics stand-in through the JNI stand-in, and dispatch hands them to the service.</summary>
    public class BindingTests
    {
        /// <summary>
        /// The first dispatch must report that it sent something and the second that nothing was
        /// left, so one dispatch empties the queue; the result is the whole log, one parsed JSON
        /// object per hit.
        /// </summary>
        static JsonElement[] Dispatched(GoogleAnalyticsTracker tracker)
        {
            Assert.True(tracker.Dispatch());
            Assert.False(tracker.Dispatch());
            return GoogleAnalytics.HitService.ReceivedLines().Select(l => JsonDocument.Parse(l).RootElement).ToArray();
        }

        [Fact]
        public void PageViewEventAndCustomVariableReachTheService()
        {
            TestHome.Fresh();
            var context = new Application();
            GoogleAnalyticsTracker tracker = GoogleAnalyticsTracker.Instance;
            // Instance hands back the same tracker each time.
            Assert.Same(tracker, GoogleAnalyticsTracker.Instance);
            tracker.StartNewSession("UA-1-1", context);
            // The context given to the binding is the very object the underlying tracker holds.
            Assert.Same(context, GoogleAnalytics.GoogleAnalyticsTracker.GetInstance().Context);
            Assert.True(tracker.SetCustomVar(2, "Language", "de", 1));
            // Slot 2 is accepted and slot 6 is refused, which returns false rather than throwing.
            Assert.False(tracker.SetCustomVar(6, "Slot", "none", 1));
            Assert.Equal("de", tracker.GetVisitorCustomVar(2));
            tracker.TrackPageView("/home");
            tracker.TrackEvent("Catalogue", "Open", "Brochures", 7);

            JsonElement[] hits = Dispatched(tracker);
            Assert.Equal(2, hits.Length);
            Assert.Equal("pageview", hits[0].GetProperty("type").GetString());
            Assert.Equal("/home", hits[0].GetProperty("page").GetString());
            Assert.Equal("UA-1-1", hits[0].GetProperty("account").GetString());
            // Custom variables travel with the page view as an array of objects with Index, Name
            // and Value; the test picks slot 2 out of it.
            JsonElement variable = hits[0].GetProperty("customVariables").EnumerateArray().Single(v => v.GetProperty("Index").GetInt32() == 2);
            Assert.Equal(2, variable.GetProperty("Index").GetInt32());
            Assert.Equal("Language", variable.GetProperty("Name").GetString());
            Assert.Equal("de", variable.GetProperty("Value").GetString());
            Assert.Equal("event", hits[1].GetProperty("type").GetString());
            Assert.Equal("Catalogue", hits[1].GetProperty("category").GetString());
            Assert.Equal("Open", hits[1].GetProperty("action").GetString());
            Assert.Equal("Brochures", hits[1].GetProperty("label").GetString());
            Assert.Equal(7, hits[1].GetProperty("value").GetInt32());
            tracker.StopSession();
        }

        [Fact]
        public void TransactionAndItsItemReachTheService()
        {
            TestHome.Fresh();
            GoogleAnalyticsTracker tracker = GoogleAnalyticsTracker.Instance;
            tracker.StartNewSession("UA-1-1", new Application());
            // Adding an item before any transaction has been added throws
            // InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => tracker.AddItem(new Item.Builder("order-0", "SKU-0", 1, 1).Build()));
            Transaction.Builder builder = new Transaction.Builder("order-9", 42.5);
            // Each setter returns the same builder, so the calls chain.
            Assert.Same(builder, builder.SetStoreName("Field sales").SetTotalTax(4.25).SetShippingCost(3));
            tracker.AddTransaction(builder.Build());
            tracker.AddItem(new Item.Builder("order-9", "SKU-7", 21.25, 2).SetItemName("Brochure").SetItemCategory("Print").Build());
            tracker.TrackTransactions();

            JsonElement[] hits = Dispatched(tracker);
            Assert.Equal(new[] { "transaction", "item" }, hits.Select(h => h.GetProperty("type").GetString()));
            Assert.Equal("order-9", hits[0].GetProperty("orderId").GetString());
            Assert.Equal("Field sales", hits[0].GetProperty("storeName").GetString());
            Assert.Equal(42.5, hits[0].GetProperty("totalCost").GetDouble());
            Assert.Equal(4.25, hits[0].GetProperty("totalTax").GetDouble());
            // The shipping cost was given as the integer 3 but is read back as a double.
            Assert.Equal(3, hits[0].GetProperty("shippingCost").GetDouble());
            Assert.Equal("order-9", hits[1].GetProperty("orderId").GetString());
            Assert.Equal("SKU-7", hits[1].GetProperty("itemSku").GetString());
            Assert.Equal("Brochure", hits[1].GetProperty("itemName").GetString());
            Assert.Equal("Print", hits[1].GetProperty("itemCategory").GetString());
            Assert.Equal(21.25, hits[1].GetProperty("itemPrice").GetDouble());
            Assert.Equal(2, hits[1].GetProperty("itemCount").GetInt64());
            tracker.StopSession();
        }

        [Fact]
        public void AppStartSetsTheAppCustomVariable()
        {
            TestHome.Fresh();
            // Creating the app data alone, with no session started here, sets visitor custom
            // variable slot 1 to the app's id.
            AppData appData = AppData.CreateNew();
            Assert.Equal(appData.App.Id, GoogleAnalyticsTracker.Instance.GetVisitorCustomVar(1));
        }
    }
}
