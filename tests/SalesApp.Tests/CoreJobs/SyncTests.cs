/*
 * Drives full syncs against the backend stub. The first sync must store the app config, user,
 * views, topics, things, child links and downloads, and a later sync must delete what the seed no
 * longer holds. Other tests check that refused updates make a sync fail without losing local
 * changes, that a host without a scheme ends the sync with an error, and how document language
 * variants are chosen. Each test signs in through ServerSession, which waits until the sync is no
 * longer running.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BelroNex.DownloadRepository;
using Newtonsoft.Json.Linq;
using Xunit;

namespace SalesApp.Tests.CoreJobs
{
	public class SyncTests
	{
		[Fact]
		public async Task FirstSyncStoresEverythingAndASecondSyncDropsWhatTheServerRemoved()
		{
			using (var s = new ServerSession())
			{
				// A ConcurrentQueue is used because the progress callback is raised by the
				// synchronizer, possibly off the test thread.
				var progress = new ConcurrentQueue<float>();
				List<Registration> missingAtOne = null, pendingAtOne = null;
				var userData = s.SignIn(progress: p =>
				{
					progress.Enqueue(p);
					// Progress 1 comes after the first pass (priority 50 and up), before the background pass.
					if (p == 1)
					{
						// At progress 1 the registrations that are not yet downloaded are split at
						// priority 50.
						var notYet = s.AppData.Downloads.GetAll<Registration>().ToList().Where(r => !s.AppData.Downloads.IsDownloaded(r.Url)).ToList();
						missingAtOne = notYet.Where(r => r.Priority >= 50).ToList();
						pendingAtOne = notYet.Where(r => r.Priority < 50).ToList();
					}
				});

				Assert.Equal(1f, progress.Last());
				Assert.Equal(1f, userData.Synchronizer.SyncProgress);
				Assert.Equal(1f, userData.Synchronizer.BackgroundDownloadProgress);
				// Everything at priority 50 or higher was already present at progress 1. The
				// brochure was still waiting, which shows that the background pass runs after that
				// point.
				Assert.Empty(missingAtOne);
				Assert.Contains(pendingAtOne, r => r.Url.EndsWith("brochure.pdf"));

				// app config and user
				Assert.Equal(s.Host, s.AppData.App.Backend);
				Assert.True(s.AppData.App.CanAddTopics);
				Assert.Equal("t-pumps", s.AppData.App.InitialTopic);
				Assert.Equal("Nederlands", s.AppData.App.Account.Languages["nl"]);
				Assert.True(s.AppData.Get<User>("u-anna").InitialSyncDone);
				Assert.Equal("Kind regards, Anna", userData.User.Preferences.PersonalMailMessage);

				// views, topics, things and child relations
				Assert.Equal(new[] { "v-pumps", "v-pumps-info" }, userData.GetAll<View>().ToList().Select(v => v.Id).OrderBy(id => id));
				var topic = userData.Topics.Single();
				Assert.Equal("Pumps", topic.Name);
				Assert.True(topic.SyncDone);
				Assert.Equal("ProductCatalogue", topic.RootView.Kind);
				var pumps = userData.Get<Category>("c-pumps");
				Assert.Equal(new[] { "p-cp10", "p-cp20" }, pumps.Children<Product>().Select(p => p.Id));
				var cp10 = userData.Get<Product>("p-cp10");
				Assert.Equal("Compact pump", cp10.Subtitle);
				Assert.Equal(new[] { "d-cp10", "g-cp10", "l-cp10" }, cp10.MediaFiles.Select(t => t.Id));
				Assert.Equal(2, userData.Get<ImageGallery>("g-cp10").Children<ImageGalleryImage>().Count);
				Assert.NotNull(userData.Get<DbfactArticle>("a-1001"));
				Assert.False(userData.Exists<Category>("c-valves"));

				// attachments: registered for this user and all downloaded, topic branding included
				var registrations = s.AppData.Downloads.GetAll<Registration>().ToList();
				Assert.All(registrations, r => Assert.Equal("u-anna", r.Group));
				Assert.All(registrations, r => Assert.True(s.AppData.Downloads.IsDownloaded(r.Url), r.Url));
				// Distinct is used because several registrations may share a URL; the seed yields
				// seven URLs.
				Assert.Equal(7, registrations.Select(r => r.Url).Distinct().Count());
				Assert.True(File.Exists((await topic.ProductCatalogueHeaderLogo).Path));

				// The server drops p-cp20; the next sync deletes the product and its child relation.
				s.EditSeed(seed =>
				{
					// The product is removed from the things, and so is its entry in the children
					// of c-pumps.
					seed["things"].Single(t => (string)t["id"] == "p-cp20").Remove();
					((JArray)seed["things"].Single(t => (string)t["id"] == "c-pumps")["children"]).Single(c => (string)c == "p-cp20").Remove();
				});
				ServerSession.Synced(userData);
				Assert.False(userData.Exists<Product>("p-cp20"));
				// The child row id follows the "parent--child" form.
				Assert.False(userData.Exists<Child>("c-pumps--p-cp20"));
				Assert.Equal(new[] { "p-cp10" }, userData.Get<Category>("c-pumps").Children<Product>().Select(p => p.Id));
				Assert.True(userData.Exists<Product>("p-cp10"));
			}
		}

		[Fact]
		public void ASyncWaitsForChangesTheServerDidNotTake()
		{
			using (var s = new ServerSession())
			{
				var userData = s.SignIn();
				// While RefuseUpdates is set, the stub does not take the uploaded updates.
				s.Server.RefuseUpdates = true;
				userData.User.Preferences.PersonalMailMessage = "Back on Monday";
				// SavePreferences queues one update, which the server will refuse.
				userData.User.SavePreferences();

				// The preferences are not on the server yet, so the sync fails instead of bringing
				// back the old ones.
				bool failed = false;
				userData.Synchronizer.SyncError += () => failed = true;
				userData.Synchronize(true);
				// The wait checks both the failure and the end of the run, so the assertions run
				// only after the sync has stopped.
				ServerSession.Until(() => failed && !userData.Synchronizer.IsRunning);
				Assert.Equal("Back on Monday", userData.User.Preferences.PersonalMailMessage);
				// The refused update is still queued.
				Assert.Equal(1, userData.UnsyncedUpdates.Count());

				s.Server.RefuseUpdates = false;
				ServerSession.Synced(userData);
				// Once the server takes the update the queue empties and the new message is kept.
				Assert.Equal(0, userData.UnsyncedUpdates.Count());
				Assert.Equal("Back on Monday", userData.User.Preferences.PersonalMailMessage);
			}
		}

		[Fact]
		public void ASyncThatCannotMakeItsRequestEndsWithAnError()
		{
			using (var s = new ServerSession())
			{
				// The server's address typed without its scheme.
				var host = s.Host.Substring("http://".Length);
				s.AppData.Authentication.Register(new User { Id = "u-anna", Username = "anna@example.com", Password = "secret", Backend = host }, true);
				var userData = s.AppData.ActiveUserData;
				bool failed = false;
				userData.Synchronizer.SyncError += () => failed = true;
				// Waits for the sync started by Register to end before starting one by hand.
				ServerSession.Until(() => !userData.Synchronizer.IsRunning);
				userData.Synchronize(true);
				ServerSession.Until(() => failed && !userData.Synchronizer.IsRunning);
				// With no request made, the first sync is never marked done.
				Assert.False(userData.User.InitialSyncDone);
			}
		}

		[Fact]
		public void DocumentHasItsLanguageVariantAndIsDownloaded()
		{
			using (var s = new ServerSession())
			{
				var userData = s.SignIn();
				// as HomeActivity does: a topic first, then the language
				userData.ActiveTopic = userData.StartWith;
				var document = userData.Get<Product>("p-cp10").Documents.Single();
				Assert.Equal("d-cp10", document.Id);
				Assert.True(document.Downloaded);

				userData.CurrentLanguage = "nl";
				var variant = document.LanguageVariant(userData.CurrentLanguage);
				// For "nl" the variant has its own id and name and is downloaded too.
				Assert.Equal("d-cp10-nl", variant.Id);
				Assert.Equal("CP brochure (NL)", variant.Name);
				Assert.True(variant.Downloaded);

				userData.CurrentLanguage = "en";
				// For "en" LanguageVariant returns the document itself.
				Assert.Same(document, document.LanguageVariant(userData.CurrentLanguage));
			}
		}
	}
}
