/*
 * Checks that changes made through the signed-in user data reach the test server: saved
 * preferences, a submitted document request with its badge, a batch of requests queued while the
 * server was stopped, and an ended activity. Each test opens a ServerSession and signs in. It then
 * changes local state and polls with ServerSession.Until until the pending-update counts reach
 * zero or the local record is gone. Only after that does it read what the server recorded through
 * Received and ReceivedPath. Uploads run in the background, so asserting before the poll would
 * read nothing.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace SalesApp.Tests.CoreJobs
{
	public class UploadTests
	{
		[Fact]
		public void PreferencesAndAClosedRequestWithBadgeReachTheServer()
		{
			using (var s = new ServerSession())
			{
				var userData = s.SignIn();
				// The active topic is set before the document request is touched; the update
				// checked below is expected to carry "t-pumps".
				userData.ActiveTopic = userData.StartWith;

				// AccountFragment's save
				var user = userData.User;
				user.Preferences.PersonalMailMessage = "See you at the fair";
				user.SavePreferences();
				// Both the user's and the app's pending counts must reach zero first; otherwise
				// Received could return no UserPreferences record and Single would throw.
				ServerSession.Until(() => userData.UnsyncedUpdateCount == 0 && s.AppData.App.UnsyncedUpdateCount == 0);
				Assert.Equal("See you at the fair", (string)s.Received("UserPreferences").Single()["meta"]["personal_mail_message"]);

				// FormFragment: fields, a selected document, the scanned badge, then Submit
				var badge = File.ReadAllBytes(Path.Combine(s.Server.DataFolder, "files", "logo.png"));
				var request = userData.DocumentRequest;
				request.Set("email", "visitor@example.net");
				request.Select(userData.Get<Document>("d-cp10"));
				request.Badge = badge;
				request.Submit();
				// Submit saves on a background task; the count falls to 0 once the badge has been accepted.
				var attachments = s.ReceivedPath("attachments");
				// The attachments folder must also exist, so the badge file compared at the end is
				// already on disk.
				ServerSession.Until(() => Directory.Exists(attachments) && userData.UnsyncedUpdateCount == 0 && s.AppData.App.UnsyncedUpdateCount == 0);
				var update = s.Received("DocumentRequest").Single();
				Assert.Equal("t-pumps", (string)update["topic"]);
				Assert.Equal(1, (int)update["attachmentCount"]);
				Assert.Equal("visitor@example.net", (string)update["meta"]["meta"]["email"]);
				Assert.Equal("d-cp10", (string)update["meta"]["meta"]["documents"][0]);
				// The server stores the badge under the update's id plus "-badge", and the bytes
				// must match the submitted image exactly.
				Assert.Equal(badge, File.ReadAllBytes(Path.Combine(attachments, update["id"] + "-badge")));
				Assert.True(userData.Get<SalesApp.Modules.ProductCatalogue.DocumentRequest>(request.Id).BadgeUploaded);
				// After Submit, DocumentRequest hands out a fresh request with a different id.
				Assert.NotEqual(request.Id, userData.DocumentRequest.Id);
			}
		}

		[Fact]
		public void LeadsClosedWhileTheServerWasDownAllReachItWithTheirBadges()
		{
			using (var s = new ServerSession())
			{
				var userData = s.SignIn();
				userData.ActiveTopic = userData.StartWith;
				var badge = File.ReadAllBytes(Path.Combine(s.Server.DataFolder, "files", "logo.png"));

				// More leads than one page of the pending-attachment query, each with its badge.
				s.Server.Stop();
				const int leads = 30;
				for (int i = 0; i < leads; i++)
				{
					var request = userData.DocumentRequest;
					request.Set("email", "visitor" + i + "@example.net");
					request.Badge = badge;
					request.Submit();
				}
				// Each lead leaves two pending updates, the request and its badge, so 30 leads
				// give 60.
				ServerSession.Until(() => userData.UnsyncedUpdateCount == 2 * leads, 60);

				// Restarting on the same URL and folder keeps the session's received paths valid.
				s.Server.Start(s.Server.BaseUrl, s.Server.DataFolder);
				userData.UploadUpdates();
				ServerSession.Until(() => userData.UnsyncedUpdateCount == 0, 60);
				// Exactly one record per lead; a duplicate upload would make the count exceed 30.
				Assert.Equal(leads, s.Received("DocumentRequest").Length);
				Assert.Equal(leads, Directory.GetFiles(s.ReceivedPath("attachments")).Length);
			}
		}

		[Fact]
		public void AnEndedActivityIsUploadedThenDeleted()
		{
			using (var s = new ServerSession())
			{
				var userData = s.SignIn();
				var topic = userData.StartWith;
				var activity = userData.ActivityManager.CreateNew(topic, "Test/Visit").AddInfo("where", "booth 4");
				activity.End();
				// HomeActivity resumes tracking; the tracker uploads on its next 15 s tick.
				userData.ActivityManager.ResumeTracking();
				var file = s.ReceivedPath("activities.json");
				// The activity is deleted locally only after upload, so its absence is the signal;
				// 45 allows three 15 s ticks.
				ServerSession.Until(() => !userData.Exists<Activity>(activity.Id), 45);
				userData.ActivityManager.SuspendTracking();
				// The file holds a JSON array, and Single fails if the activity was sent twice or
				// not at all.
				var sent = Newtonsoft.Json.Linq.JArray.Parse(File.ReadAllText(file)).Single(a => (string)a["id"] == activity.Id);
				Assert.Equal("Test/Visit", (string)sent["kind"]);
				Assert.Equal("t-pumps", (string)sent["topic"]);
				Assert.True((bool)sent["ended"]);
				Assert.Equal("booth 4", (string)sent["info"]["where"]);
			}
		}
	}
}
