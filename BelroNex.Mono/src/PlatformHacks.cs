using System.Threading;

namespace BelroNex.Mono
{
	public abstract class PlatformHacksImplementation
	{
		public virtual bool IsAndroid { get { return false; } }
		public virtual bool IsIOS { get { return false; } }
		public abstract void RequestNetworkIndicator ();
		public abstract void ReleaseNetworkIndicator ();
	}

	/// <summary>
	/// Platform facade. Requests and releases of the network indicator are paired and may overlap,
	/// so the indicator is shown while any request is open.
	/// </summary>
	public static class PlatformHacks
	{
		private static readonly PlatformHacksImplementation implementation = new DroidPlatformHacksImplementation ();
		private static int networkRequests;

		public static bool IsAndroid { get { return implementation.IsAndroid; } }
		public static bool IsIOS { get { return implementation.IsIOS; } }

		public static void RequestNetworkIndicator ()
		{
			if (Interlocked.Increment (ref networkRequests) == 1)
				implementation.RequestNetworkIndicator ();
		}

		public static void ReleaseNetworkIndicator ()
		{
			if (Interlocked.Decrement (ref networkRequests) == 0)
				implementation.ReleaseNetworkIndicator ();
		}
	}
}
