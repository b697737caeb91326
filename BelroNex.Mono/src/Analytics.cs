using System.Collections.Generic;
using Com.Google.Android.Apps.Analytics;

namespace BelroNex.Mono
{
	public static class Analytics
	{
		private const int VisitorScope = 1;

		// The tracker keeps custom variables in numbered slots; each name keeps the slot it got first.
		private static readonly Dictionary<string, int> slots = new Dictionary<string, int> ();

		public static void AddCustomVariable (string name, string value)
		{
			lock (slots) {
				int slot;
				if (!slots.TryGetValue (name, out slot))
					slots [name] = slot = slots.Count + 1;
				GoogleAnalyticsTracker.Instance.SetCustomVar (slot, name, value, VisitorScope);
			}
		}
	}
}
