/*
 * Tests drive the app's topic, user, language and leads screens through AppSession command strings
 * on phone and tablet layouts. They assert on the rendered screen text and on
 * SalesAppApplication.UserData. SignedIn opens a session and signs a user in. PhoneMenu and
 * PhoneUserMenu build the tap sequences that open the phone flyout, and for the second one its
 * user drop-down, before tapping a button. Some tests call Start again, or restart the server with
 * an edited seed.json, to check that state is kept.
 */
using System;
using System.IO;
using System.Linq;
using SalesApp.Droid;
using SalesApp.Tests.AppJobs;
using SalesApp.Tests.CoreJobs;
using Xunit;

namespace SalesApp.Tests.Switch
{
	/// <summary>
	/// The home menus' switch topic, switch user, language and leads screens, phone and tablet,
	/// against the server's stand-in. bob@example.com has Pumps and Valves and Dutch as his language.
	/// </summary>
	public class SwitchTests
	{
		/// <summary>
		/// Each call makes a new AppSession, which the caller must dispose. Only anna gets a
		/// password step after discovery; bob is signed in by discovery alone.
		/// </summary>
		static AppSession SignedIn(string email, bool tablet)
		{
			var s = new AppSession(tablet);
			s.Discover(email);
			if (email == "anna@example.com")
			{
				s.Password("secret");
			}
			return s;
		}

		/// <summary>
		/// Builds the phone sequence: open the flyout, tap the named button, then wait.
		/// </summary>
		static string[] PhoneMenu(string button)
		{
			return new[] { "tap btn_Flyout", "tap " + button, "wait" };
		}

		/// <summary>
		/// Same as PhoneMenu, but opens the flyout's user drop-down before tapping the button.
		/// </summary>
		static string[] PhoneUserMenu(string button)
		{
			return new[] { "tap btn_Flyout", "tap flyout_layout_user_dropDown_button", "tap " + button, "wait" };
		}

		[Fact]
		public void PhonePickingATopicMakesItActiveAndHomeShowsItsCatalogue()
		{
			using (var s = SignedIn("bob@example.com", false))
			{
				// Bob's topics list shows both of his topics plus the Add tile.
				var screen = s.Run(PhoneMenu("flyout_layout_topics_button"));
				Assert.Contains("#Name \"Pumps\"", screen);
				Assert.Contains("#Name \"Valves\"", screen);
				Assert.Contains("#Name \"Add\"", screen);
				screen = s.Run("tap Valves", "wait");
				Assert.StartsWith("Activity HomeActivity", screen);
				Assert.Contains("#CategoryHeader \"Ball valves\"", screen);
				// Picking a topic leaves the chooser and shows that topic's catalogue on home.
				Assert.DoesNotContain("#TopicGridView", screen);
				Assert.Equal("t-valves", SalesAppApplication.UserData.ActiveTopic.Id);
				// Starting again checks that the active topic was kept: the header is still Ball
				// valves.
				s.Start();
				Assert.Contains("#CategoryHeader \"Ball valves\"", s.Run("wait"));
			}
		}

		[Fact]
		public void TabletAddingATopicByCodeSubscribesAndSyncsAndAnUnknownCodeSaysSo()
		{
			using (var s = SignedIn("anna@example.com", true))
			{
				// On the tablet the top bar opens the chooser, and Add opens the code dialog.
				var screen = s.Run("tap topBar_topics_button", "wait", "tap Add");
				Assert.StartsWith("Activity SwitchTopicActivity", screen);
				Assert.Contains("Dialog AlertDialog \"Add a topic\"", screen);
				// An unknown code shows a toast and adds no topic.
				screen = s.Run("type CodeEditText NOPE", "tap OK", "wait");
				Assert.Contains("Toast \"No topic was found for this code.\"", screen);
				Assert.DoesNotContain("#Name \"Valves\"", screen);
				// The code VALVES subscribes anna. Both topics are then listed, the user data
				// holds t-valves, and its catalogue opens.
				screen = s.Run("tap Add", "type CodeEditText VALVES", "tap OK", "wait");
				Assert.Contains("#Name \"Pumps\"", screen);
				Assert.Contains("#Name \"Valves\"", screen);
				Assert.Contains(SalesAppApplication.UserData.Topics, t => t.Id == "t-valves");
				Assert.Contains("#CategoryHeader \"Ball valves\"", s.Run("tap Valves", "wait"));
			}
		}

		[Fact]
		public void PhoneRemovingATopicUnsubscribesIt()
		{
			using (var s = SignedIn("bob@example.com", false))
			{
				s.Run(PhoneMenu("flyout_layout_topics_button"));
				// Remove mode is entered first; tapping a topic in that mode asks for
				// confirmation.
				var screen = s.Run("tap RemoveTopicButton", "tap Valves");
				Assert.Contains("Dialog AlertDialog \"Remove topic\"", screen);
				screen = s.Run("tap Remove", "wait");
				Assert.DoesNotContain("#Name \"Valves\"", screen);
				Assert.Contains("#Name \"Pumps\"", screen);
				Assert.DoesNotContain(SalesAppApplication.UserData.Topics, t => t.Id == "t-valves");
				var updates = Path.Combine(s.Server.DataFolder, "received", "updates");
				// The server keeps each update it receives as a file under received/updates. The
				// test waits, through ServerSession.Until, for one that contains UnsubscribeTopic.
				ServerSession.Until(() => Directory.Exists(updates) && Directory.GetFiles(updates).Any(f => File.ReadAllText(f).Contains("UnsubscribeTopic")));
			}
		}

		[Fact]
		public void TabletWithoutAStartTopicTheChooserOpensAndStaysUntilATopicIsPicked()
		{
			using (var s = SignedIn("anna@example.com", true))
			{
				// Removes Pumps, so the restart has no topic to start with.
				s.Run("tap topBar_topics_button", "wait", "tap RemoveTopicButton", "tap Pumps", "tap Remove", "wait");
				s.Start();
				var screen = s.Run("wait");
				Assert.StartsWith("Activity SwitchTopicActivity", screen);
				// Back must not leave the chooser while no topic is picked.
				Assert.StartsWith("Activity SwitchTopicActivity", s.Run("back", "wait"));
				// Adding PUMPS and picking it is what finally reaches home.
				screen = s.Run("tap Add", "type CodeEditText PUMPS", "tap OK", "wait", "tap Pumps", "wait");
				AppSession.AssertHome(screen);
				// The rebuilt home has its menus wired.
				Assert.StartsWith("Activity SwitchTopicActivity", s.Run("tap topBar_topics_button", "wait"));
			}
		}

		[Fact]
		public void TabletSwitchUserSignsInANewUserAndPickingAUserShowsTheirHome()
		{
			using (var s = SignedIn("bob@example.com", true))
			{
				// The settings image opens the user menu; its Switch user entry lists the
				// signed-in bob.
				var screen = s.Run("tap UDRSettingsImage", "tap Switch user", "wait");
				Assert.StartsWith("Activity SwitchUserActivity", screen);
				Assert.Contains("#Email \"bob@example.com\"", screen);
				// New user leads to the login screen with its popup, where anna is then discovered
				// and signed in.
				screen = s.Run("tap New user", "wait");
				Assert.StartsWith("Activity LoginActivity", screen);
				Assert.Contains("Dialog LogInPopup", screen);
				s.Discover("anna@example.com");
				AppSession.AssertHome(s.Password("secret"));
				Assert.Equal("u-anna", SalesAppApplication.UserData.User.Id);
				screen = s.Run("tap UDRSettingsImage", "tap Switch user", "wait");
				Assert.Contains("#Name \"Anna Jansen\"", screen);
				Assert.Contains("#Name \"Bob Peeters\"", screen);
				Assert.Contains("#Name \"New user\"", screen);
				// Picking Bob switches the user data back to u-bob.
				screen = s.Run("tap Bob Peeters", "wait");
				AppSession.AssertHome(screen);
				Assert.Equal("u-bob", SalesAppApplication.UserData.User.Id);
				Assert.Contains("#UserDropDownElementEmail \"bob@example.com\"", s.Run("tap UDRSettingsImage"));
				// The old home went with the switch, so back from this one leaves the app.
				Assert.Contains("(no activity)", s.Run("tap UDRSettingsImage", "back", "wait"));
			}
		}

		[Fact]
		public void PhoneChoosingALanguageShowsTheDocumentsInItsVariantAndRecordsIt()
		{
			using (var s = SignedIn("bob@example.com", false))
			{
				// Bob's language is Dutch, so the product first shows the NL variant of the
				// brochure.
				Assert.Contains("#MediaThumbTitle \"CP brochure (NL)\"", s.Run("child categoryListView 0 0", "wait"));
				var screen = s.Run(PhoneMenu("flyout_layout_language_button"));
				Assert.Contains("ListView #LanguageList", screen);
				Assert.Contains("#TickText \"Français\"", screen);
				s.Run("tap English", "wait");
				Assert.Equal("en", SalesAppApplication.UserData.CurrentLanguage);
				// The chosen language is also written into the document request.
				Assert.Equal("en", SalesAppApplication.UserData.DocumentRequest.GetString("language"));
				// The product is opened again, and its documents now show in the English variant.
				screen = s.Run("back", "wait", "child categoryListView 0 0", "wait");
				Assert.Contains("#MediaThumbTitle \"CP brochure\"", screen);
			}
		}

		[Fact]
		public void TabletLanguageDropdownSwitchesTheOpenProductsDocuments()
		{
			using (var s = SignedIn("bob@example.com", true))
			{
				Assert.Contains("#MediaThumbTitle \"CP brochure (NL)\"", s.Run("child categoryListView 0 0", "wait"));
				// On the tablet the drop-down switches the open product's documents in place,
				// without reopening it.
				var screen = s.Run("tap LanguageDropButton", "tap English", "wait");
				Assert.Contains("#MediaThumbTitle \"CP brochure\"", screen);
				Assert.Contains("#language_selector_button_text \"EN\"", screen);
				Assert.Equal("en", SalesAppApplication.UserData.DocumentRequest.GetString("language"));
			}
		}

		[Fact]
		public void LeadsOpensFromTheUserMenuAndClosesAgain()
		{
			using (var s = SignedIn("bob@example.com", true))
			{
				// A lead sent from keep in touch, with a product's documents, is listed.
				s.Run("child categoryListView 0 0", "wait", "tap select_all_button", "wait");
				// The selected count is compared later with the lead's requested-documents text; a
				// count of zero would make that comparison say nothing.
				var documents = SalesAppApplication.UserData.DocumentRequest.SelectedDocuments.Count();
				Assert.NotEqual(0, documents);
				// Keep in touch: a name is typed and the session closed, which sends the lead.
				s.Run("tap topBar_keepInTouch_button", "wait", "type Name Jan Peters", "tap closeSessionButton", "wait");
				var screen = s.Run("tap UDRSettingsImage", "tap Manage leads", "wait");
				Assert.StartsWith("Activity LeadsActivity", screen);
				Assert.Contains("#leads_content", screen);
				// Splitting on #LeadsName and skipping the first piece leaves one piece per match,
				// so exactly one lead must be listed.
				Assert.Single(screen.Split("#LeadsName").Skip(1));
				Assert.Contains("#LeadsName \"Jan Peters\"", screen);
				// Only the start of the date is matched, in the current culture's short date
				// pattern.
				Assert.Contains("#Date \"" + DateTime.Now.ToString("d"), screen);
				Assert.Contains("#RequestedDocuments \"Requested documents: " + documents + "\"", screen);
				AppSession.AssertHome(s.Run("tap btnCancel", "wait"));
			}
			// The phone layout opens leads through the flyout's user menu.
			using (var s = SignedIn("bob@example.com", false))
			{
				Assert.Contains("LinearLayout #LeadsContent", s.Run(PhoneUserMenu("flyout_manage_leads_button")));
				var screen = s.Run("back", "wait");
				AppSession.AssertHome(screen);
				Assert.DoesNotContain("#LeadsContent", screen);
			}
		}

		[Fact]
		public void TilesTheGridRecyclesTakeTheLookAndClickOfTheirNewPlace()
		{
			// Binds a tile of the grid to another position on the UI thread, as the grid does on a scroll.
			void Rebind(AppSession s, Android.Widget.GridView grid, int position, Android.Views.View tile, Action before)
			{
				// Runs before and then GetView on the UI thread. The existing tile is passed as
				// the view to reuse, so the adapter has to restyle and rewire it.
				s.OnUi(() =>
				{
					before();
					grid.Adapter.GetView(position, tile, grid);
				});
			}
			using (var s = SignedIn("bob@example.com", true))
			{
				s.Run("tap UDRSettingsImage", "tap Switch user", "wait");
				var grid = (Android.Widget.GridView)s.Engine.FindView("UserGridView");
				// Counts UserItemClick events raised after the tile is rebound.
				int userClicks = 0;
				// Bob's tile becomes the new-user tile, whose tap picks no user.
				Rebind(s, grid, 1, grid.GetChildAt(0), () => ((SalesApp.Droid.Adapters.UserSegmentAdapter)grid.Adapter).UserItemClick += (sender, user) => userClicks++);
				// The tap on the rebound tile must not raise UserItemClick, and the switch user
				// screen stays open.
				var screen = s.Run("tap New user", "wait");
				Assert.Equal(0, userClicks);
				Assert.StartsWith("Activity SwitchUserActivity", screen);
			}
			using (var s = new AppSession())
			{
				// The app may not add topics, so the last tile is hidden.
				var file = Path.Combine(s.Server.DataFolder, "seed.json");
				var seed = Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(file));
				// With can_add_topics false, the topics grid must hide its add tile.
				seed["app"]["can_add_topics"] = false;
				File.WriteAllText(file, seed.ToString());
				// The server is restarted on the same address and folder, so the edited seed is in
				// effect before bob signs in.
				s.Server.Stop();
				s.Server.Start(s.Server.BaseUrl, s.Server.DataFolder);
				s.Discover("bob@example.com");
				s.Run(PhoneMenu("flyout_layout_topics_button"));
				var grid = (Android.Widget.GridView)s.Engine.FindView("TopicGridView");
				var hidden = grid.GetChildAt(2);
				// The tile must be Gone, not just invisible.
				Assert.Equal(Android.Views.ViewStates.Gone, hidden.Visibility);
				// The hidden tile becomes Pumps' tile, which shows.
				Rebind(s, grid, 0, hidden, () => { });
				// Rebinding must set Visible again; without that, a tile recycled from the hidden
				// one would stay Gone.
				Assert.Equal(Android.Views.ViewStates.Visible, hidden.Visibility);
			}
		}

		[Fact]
		public void TabletLanguageDropdownStillSwitchesTheProductsDocumentsAfterAPreview()
		{
			using (var s = SignedIn("bob@example.com", true))
			{
				s.Run("child categoryListView 0 0", "wait");
				// Opening the NL brochure shows the preview, and back returns to the same product.
				Assert.StartsWith("Activity MediaPreviewActivity", s.Run("tap CP brochure (NL)", "wait"));
				Assert.Contains("#MediaThumbTitle \"CP brochure (NL)\"", s.Run("back", "wait"));
				// The language drop-down must still switch the documents after the preview was
				// shown.
				var screen = s.Run("tap LanguageDropButton", "tap English", "wait");
				Assert.Contains("#MediaThumbTitle \"CP brochure\"", screen);
				Assert.Contains("#language_selector_button_text \"EN\"", screen);
			}
		}
	}
}
