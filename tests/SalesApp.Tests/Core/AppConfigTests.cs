/*
 * Checks that the app config built into the app is stored as a single row, and that a config saved
 * over it survives a restart unless its timestamp is older than the built-in one.
 */
using System.Linq;
using Xunit;

namespace SalesApp.Tests.Core
{
	public class AppConfigTests
	{
		[Fact]
		public void BuiltInConfigIsStoredOnceAndReplacesOnlyOlderOnes()
		{
			// A delta of -1, 0 and 1 makes the saved config older than, equal to and newer than
			// the built-in one. With -1 the restart brings back the built-in backend and
			// timestamp; with 0 the saved one stays, so an equal timestamp does not count as
			// older.
			foreach (long delta in new long[] { -1, 0, 1 })
			{
				TestHome.Fresh();
				var first = AppData.CreateNew();
				Assert.Equal("copilot", first.App.Id);
				string builtInBackend = first.App.Backend;
				long builtIn = first.App.Timestamp;

				// the server sent a config; its timestamp is older, equal or newer than the built-in one
				first.App.Timestamp = builtIn + delta;
				first.App.Backend = "http://127.0.0.1:2";
				first.UpdateSync(first.App);

				var restarted = AppData.CreateNew();
				Assert.Equal(1, restarted.GetAll<App>().Count());
				var stored = restarted.GetAll<App>().First();
				Assert.Equal(delta < 0 ? builtInBackend : "http://127.0.0.1:2", stored.Backend);
				Assert.Equal(delta < 0 ? builtIn : builtIn + delta, stored.Timestamp);
			}
		}
	}
}
