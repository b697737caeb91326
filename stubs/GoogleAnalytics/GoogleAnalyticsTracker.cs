// Stand-in for the analytics Java library's tracker (com/google/android/apps/analytics/GoogleAnalyticsTracker).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.Content;
using Android.Runtime;

namespace GoogleAnalytics
{
    /// <summary>A custom variable in its slot (1-5) with its scope: 1 visitor, 2 session, 3 page.</summary>
    public class CustomVariable
    {
        public int Index { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
        public int Scope { get; set; }
    }

    /// <summary>
    /// The one tracker of the app: a session for an account, the hits it queues (page views, events,
    /// transactions with their items) with the custom variables in force, and dispatch, which hands
    /// the queued hits to <see cref="HitService"/>.
    /// </summary>
    [JavaClassStandIn("com/google/android/apps/analytics/GoogleAnalyticsTracker")]
    public class GoogleAnalyticsTracker
    {
        public const int VisitorScope = 1;
        public const int SessionScope = 2;
        public const int PageScope = 3;
        const int Slots = 5;

        static readonly GoogleAnalyticsTracker instance = new GoogleAnalyticsTracker();
        readonly object gate = new object();
        readonly List<Hit> queue = new List<Hit>();
        readonly List<Transaction> transactions = new List<Transaction>();
        readonly List<Item> items = new List<Item>();
        readonly CustomVariable[] customVariables = new CustomVariable[Slots + 1];
        readonly int visitorId = Random.Shared.Next(1, int.MaxValue);
        string accountId;
        Context context;
        int sessionCount;
        string referrer;
        string product;
        string productVersion;
        bool anonymizeIp;
        bool debug;
        bool dryRun;
        bool useServerTime;
        int sampleRate = 100;
        Timer dispatchTimer;

        GoogleAnalyticsTracker() { }

        public static GoogleAnalyticsTracker GetInstance() => instance;

        /// <summary>The context of the running session, or null when none runs.</summary>
        public Context Context => context;

        public bool GetAnonymizeIp() => anonymizeIp;
        public void SetAnonymizeIp(bool value) => anonymizeIp = value;
        public bool GetDebug() => debug;
        public void SetDebug(bool value) => debug = value;
        public bool IsDryRun() => dryRun;
        public void SetDryRun(bool value) => dryRun = value;
        public int GetSampleRate() => sampleRate;

        public void SetSampleRate(int percent)
        {
            if (percent < 0 || percent > 100)
                throw new ArgumentOutOfRangeException(nameof(percent), "sample rate is a percentage");
            sampleRate = percent;
        }

        public void Start(string accountId, Context context) => StartNewSession(accountId, context);

        public void Start(string accountId, int dispatchPeriod, Context context) => StartNewSession(accountId, dispatchPeriod, context);

        /// <summary>Starts a session whose hits wait for an explicit <see cref="Dispatch"/>.</summary>
        public void StartNewSession(string accountId, Context context) => StartNewSession(accountId, 0, context);

        /// <summary>Starts a session; hits are dispatched every dispatchPeriod seconds when it is positive.</summary>
        public void StartNewSession(string accountId, int dispatchPeriod, Context context)
        {
            if (string.IsNullOrEmpty(accountId))
                throw new ArgumentException("accountId must not be empty");
            lock (gate)
            {
                this.accountId = accountId;
                this.context = context ?? throw new ArgumentNullException(nameof(context));
                sessionCount++;
                for (int i = 1; i <= Slots; i++)
                {
                    if (customVariables[i] != null && customVariables[i].Scope != VisitorScope)
                        customVariables[i] = null;
                }
            }
            SetDispatchPeriod(dispatchPeriod);
        }

        public void Stop() => StopSession();

        /// <summary>Ends the session: later hits are not tracked; hits already queued can still be dispatched.</summary>
        public void StopSession()
        {
            SetDispatchPeriod(0);
            lock (gate)
            {
                accountId = null;
                context = null;
            }
        }

        public void SetDispatchPeriod(int seconds)
        {
            lock (gate)
            {
                dispatchTimer?.Dispose();
                dispatchTimer = seconds > 0 ? new Timer(_ => Dispatch(), null, seconds * 1000, seconds * 1000) : null;
            }
        }

        public void SetProductVersion(string product, string version)
        {
            this.product = product;
            productVersion = version;
        }

        /// <summary>Sets the campaign referrer carried by later hits; false when no session runs or it is empty.</summary>
        public bool SetReferrer(string referrer)
        {
            lock (gate)
            {
                if (accountId == null || string.IsNullOrEmpty(referrer))
                    return false;
                this.referrer = referrer;
                return true;
            }
        }

        /// <summary>When true, hits are stamped by the service as it receives them instead of when they are tracked.</summary>
        public void SetUseServerTime(bool value) => useServerTime = value;

        public void TrackPageView(string page) => Track(NewHit("pageview", true, ("page", page)));

        public void TrackEvent(string category, string action, string label, int value)
        {
            Track(NewHit("event", true, ("category", category), ("action", action), ("label", label), ("value", value)));
        }

        public bool SetCustomVar(int index, string name, string value) => SetCustomVar(index, name, value, PageScope);

        /// <summary>Puts a variable in slot 1-5 with scope 1 (visitor), 2 (session) or 3 (page: carried by the next hit only).</summary>
        public bool SetCustomVar(int index, string name, string value, int scope)
        {
            if (index < 1 || index > Slots || scope < VisitorScope || scope > PageScope || string.IsNullOrEmpty(name) || string.IsNullOrEmpty(value))
                return false;
            lock (gate)
                customVariables[index] = new CustomVariable { Index = index, Name = name, Value = value, Scope = scope };
            return true;
        }

        public string GetVisitorCustomVar(int index)
        {
            lock (gate)
            {
                CustomVariable v = index >= 1 && index <= Slots ? customVariables[index] : null;
                return v != null && v.Scope == VisitorScope ? v.Value : null;
            }
        }

        /// <summary>Adds a transaction to track, replacing one with the same order id.</summary>
        public void AddTransaction(Transaction transaction)
        {
            lock (gate)
            {
                transactions.RemoveAll(t => t.OrderId == transaction.OrderId);
                transactions.Add(transaction);
            }
        }

        /// <summary>Adds an item to the transaction of its order id, replacing one with the same SKU.</summary>
        public void AddItem(Item item)
        {
            lock (gate)
            {
                if (!transactions.Any(t => t.OrderId == item.OrderId))
                    throw new InvalidOperationException("No transaction for order " + item.OrderId + "; add the transaction first");
                items.RemoveAll(i => i.OrderId == item.OrderId && i.ItemSku == item.ItemSku);
                items.Add(item);
            }
        }

        /// <summary>Queues a hit for each added transaction followed by its items, then forgets them.</summary>
        public void TrackTransactions()
        {
            lock (gate)
            {
                foreach (Transaction t in transactions)
                {
                    Track(NewHit("transaction", false, ("orderId", t.OrderId), ("storeName", t.StoreName),
                        ("totalCost", t.TotalCost), ("totalTax", t.TotalTax), ("shippingCost", t.ShippingCost)));
                    foreach (Item i in items.Where(i => i.OrderId == t.OrderId))
                    {
                        Track(NewHit("item", false, ("orderId", i.OrderId), ("itemSku", i.ItemSku), ("itemName", i.ItemName),
                            ("itemCategory", i.ItemCategory), ("itemPrice", i.ItemPrice), ("itemCount", i.ItemCount)));
                    }
                }
                ClearTransactions();
            }
        }

        public void ClearTransactions()
        {
            lock (gate)
            {
                transactions.Clear();
                items.Clear();
            }
        }

        /// <summary>Hands the queued hits to the service (dropped in a dry run) and empties the queue; false when none are queued.</summary>
        public bool Dispatch()
        {
            Hit[] hits;
            lock (gate)
            {
                if (queue.Count == 0)
                    return false;
                hits = queue.ToArray();
                queue.Clear();
            }
            if (debug)
            {
                foreach (Hit hit in hits)
                    Console.WriteLine("GoogleAnalyticsTracker: " + (dryRun ? "dry run, not sent: " : "dispatching: ") + hit.ToLine());
            }
            if (!dryRun)
                HitService.Send(hits);
            return true;
        }

        /// <summary>A hit of the running session, or null when none runs; page-scoped variables go with the next page view or event.</summary>
        Hit NewHit(string type, bool withVariables, params (string Key, object Value)[] fields)
        {
            lock (gate)
            {
                if (accountId == null)
                {
                    if (debug)
                        Console.WriteLine("GoogleAnalyticsTracker: no session started, " + type + " not tracked");
                    return null;
                }
                var hit = new Hit(type);
                foreach (var field in fields)
                    hit.Fields[field.Key] = field.Value;
                hit.Fields["account"] = accountId;
                hit.Fields["visitor"] = visitorId;
                hit.Fields["session"] = sessionCount;
                if (!useServerTime)
                    hit.Fields["time"] = DateTime.UtcNow.ToString("o");
                if (referrer != null)
                    hit.Fields["referrer"] = referrer;
                if (product != null)
                    hit.Fields["product"] = product + "/" + productVersion;
                if (anonymizeIp)
                    hit.Fields["anonymizeIp"] = true;
                if (withVariables)
                {
                    CustomVariable[] inForce = customVariables.Where(v => v != null).ToArray();
                    if (inForce.Length > 0)
                        hit.Fields["customVariables"] = inForce;
                    for (int i = 1; i <= Slots; i++)
                    {
                        if (customVariables[i] != null && customVariables[i].Scope == PageScope)
                            customVariables[i] = null;
                    }
                }
                return hit;
            }
        }

        /// <summary>Queues the hit unless the visitor falls outside the sample rate.</summary>
        void Track(Hit hit)
        {
            if (hit == null || visitorId % 100 >= sampleRate)
                return;
            lock (gate)
                queue.Add(hit);
        }
    }
}
