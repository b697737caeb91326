/*
 * Covers topics against the backend stub. Tests subscribe with a code and then remove the topic,
 * switch the order request along with the active topic, and carry a language chosen before any
 * topic into its request. The last test checks which topic StartWith picks when the app config
 * names no initial topic.
 */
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
				// An unknown code gives null, and a known one gives the id of the topic.
				Assert.Null(await Topic.Subscribe(userData, "NOSUCH"));
				Assert.Equal("t-valves", await Topic.Subscribe(userData, "valves"));
				// The sync after subscribing brings the new topic's content, such as c-valves.
				ServerSession.Synced(userData);
				var valves = userData.Get<Topic>("t-valves");
				Assert.True(valves.SyncDone);
				Assert.Equal("ProductCatalogue", valves.RootView.Kind);
				Assert.True(userData.Exists<Category>("c-valves"));

				valves.Remove();
				Assert.False(userData.Exists<Topic>("t-valves"));
				// Remove queues an unsubscribe. Both the user and app queues must be empty before
				// the server's received files are read.
				ServerSession.Until(() => userData.UnsyncedUpdateCount == 0 && s.AppData.App.UnsyncedUpdateCount == 0);
				Assert.Equal("t-valves", (string)s.Received("UnsubscribeTopic").Single()["meta"]["id"]);

				// The server has dropped the subscription, so the next sync does not bring it back.
				ServerSession.Synced(userData);
				Assert.Equal(new[] { "t-pumps" }, userData.Topics.Select(t => t.Id));
				Assert.False(userData.Exists<Category>("c-valves"));
			}
		}

		[Fact]
		public void SwitchingTopicStartsAnOrderRequestForTheNewTopic()
		{
			using (var s = new ServerSession())
			{
				// bob needs no password, so an empty one is passed.
				var userData = s.SignIn("bob@example.com", "");
				userData.ActiveTopic = userData.Get<Topic>("t-pumps");
				// Each active topic gets an order request of its own.
				Assert.Equal("t-pumps", userData.DbfactOrderRequest.Topic);
				userData.ActiveTopic = userData.Get<Topic>("t-valves");
				Assert.Equal("t-valves", userData.DbfactOrderRequest.Topic);
			}
		}

		[Fact]
		public void LanguageChosenBeforeATopicGoesIntoItsRequest()
		{
			using (var s = new ServerSession())
			{
				var userData = s.SignIn();
				Assert.Null(userData.ActiveTopic);
				// The language is set while no topic is active. It must still end up in the
				// DocumentRequest created once a topic is set.
				userData.CurrentLanguage = "nl";
				userData.ActiveTopic = userData.StartWith;
				Assert.Equal("nl", userData.DocumentRequest.GetString("language"));
			}
		}

		[Fact]
		public void WithoutAnInitialTopicOrAddingTopicsTheUserStartsWithTheirFirstTopic()
		{
			using (var s = new ServerSession())
			{
				s.EditSeed(seed =>
				{
					// EditSeed restarts the server, so the sign-in below reads the changed config.
					seed["app"]["can_add_topics"] = false;
					seed["app"]["start_with"] = null;
				});
				var userData = s.SignIn();
				Assert.False(s.AppData.App.CanAddTopics);
				Assert.Null(s.AppData.App.InitialTopic);
				// With no initial topic named, StartWith falls back to the user's first topic.
				Assert.Equal("t-pumps", userData.StartWith.Id);

				// With no topic left there is none to start with.
				s.AppData.App.InitialTopic = null;
				userData.Get<Topic>("t-pumps").Remove();
				// With the only topic removed and no initial topic, StartWith is null.
				Assert.Null(userData.StartWith);
			}
		}
	}
}
