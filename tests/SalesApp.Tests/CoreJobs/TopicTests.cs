using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace SalesApp.Tests.CoreJobs
{
	public class TopicTests
	{
		[Fact]
		public async Task SubscribeWithACodeThenRemoveTheTopic()
		{
			using (var s = new ServerSession())
			{
				var userData = s.SignIn();
				Assert.Null(await Topic.Subscribe(userData, "NOSUCH"));
				Assert.Equal("t-valves", await Topic.Subscribe(userData, "valves"));
				ServerSession.Synced(userData);
				var valves = userData.Get<Topic>("t-valves");
				Assert.True(valves.SyncDone);
				Assert.Equal("ProductCatalogue", valves.RootView.Kind);
				Assert.True(userData.Exists<Category>("c-valves"));

				valves.Remove();
				Assert.False(userData.Exists<Topic>("t-valves"));
				ServerSession.Until(() => userData.UnsyncedUpdateCount == 0 && s.AppData.App.UnsyncedUpdateCount == 0);
				Assert.Equal("t-valves", (string)s.Received("UnsubscribeTopic").Single()["meta"]["id"]);

				// The server has dropped the subscription, so the next sync does not bring it back.
				ServerSession.Synced(userData);
				Assert.Equal(new[] { "t-pumps" }, userData.Topics.Select(t => t.Id));
				Assert.False(userData.Exists<Category>("c-valves"));
			}
		}
	}
}
