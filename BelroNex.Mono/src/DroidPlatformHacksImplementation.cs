/*
 * Android platform hooks: IsAndroid reports true and the network indicator calls do nothing.
 */
namespace BelroNex.Mono
{
	class DroidPlatformHacksImplementation : PlatformHacksImplementation
	{
		public override bool IsAndroid { get { return true; } }
		public DroidPlatformHacksImplementation ()
		{
		}

		public override void RequestNetworkIndicator ()
		{
		}

		public override void ReleaseNetworkIndicator ()
		{
		}
	}
}
