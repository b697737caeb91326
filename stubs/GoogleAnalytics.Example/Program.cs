// Example: drives the analytics binding (Com) as the app would, and prints what reached the analytics service stand-in.
using System;
using Android.App;
using Com.Google.Android.Apps.Analytics;

namespace AnalyticsExample
{
    static class Program
    {
        static void Main()
        {
            GoogleAnalyticsTracker tracker = GoogleAnalyticsTracker.Instance;
            tracker.StartNewSession("UA-000000-1", new Application());
            tracker.SetCustomVar(1, "Language", "en", 1);
            tracker.TrackPageView("/login");
            tracker.TrackEvent("Catalogue", "Open", "Brochures", 3);
            tracker.AddTransaction(new Transaction.Builder("order-1", 42.5).SetStoreName("Field sales").SetTotalTax(4.25).Build());
            tracker.AddItem(new Item.Builder("order-1", "SKU-7", 21.25, 2).SetItemName("Brochure").SetItemCategory("Print").Build());
            tracker.TrackTransactions();
            Console.WriteLine("visitor variable 1: " + tracker.GetVisitorCustomVar(1));
            Console.WriteLine("dispatched: " + tracker.Dispatch());
            tracker.StopSession();
            Console.WriteLine("hits received in " + GoogleAnalytics.HitService.FilePath + ":");
            foreach (string line in GoogleAnalytics.HitService.ReceivedLines())
                Console.WriteLine(line);
        }
    }
}
