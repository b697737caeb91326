/*
 * Drives the account screen through host commands in signed-in sessions and checks three places
 * after each save or cancel: the rendered screen, the preferences the app holds for the user, and
 * what the server received and stored. Each test signs in first and opens the screen by the tablet
 * or the phone route. It then reads the preference updates from the server's data folder, so a
 * count of one there means exactly one save reached the server.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using SalesApp.Droid;
using SalesApp.Tests.AppJobs;
using Xunit;

namespace SalesApp.Tests.Account
{
	/// <summary>
	/// The account screen from the user menu: the user's language and personal mail message, saved or cancelled.
	/// </summary>
	public class AccountTests
	{
		/// <summary>
		/// Returns a session already on the home screen; the caller owns it and must dispose it,
		/// which ends the engine and stops the server.
		/// </summary>
		static AppSession SignedIn(bool tablet)
		{
			var s = new AppSession(tablet);
			s.Discover("anna@example.com");
			AppSession.AssertHome(s.Password("secret"));
			return s;
		}

		static string OpenAccount(AppSession s)
		{
			// The tablet reaches the account screen from the settings image; the phone goes
			// through the flyout menu.
			if (s.Tablet)
				return s.Run("tap UDRSettingsImage", "tap AccountSettings");
			// The flyout's user details stay open once opened; tapping the user again would close them.
			if (!s.Run("tap top_bar_phone_show_flyout_button").Contains("#flyout_my_account_button"))
				s.Run("tap flyout_layout_user_dropDown_button");
			// Returns the screen after the last tap, which the callers expect to be the account
			// activity.
			return s.Run("tap flyout_my_account_button");
		}

		static JObject[] PreferenceUpdates(AppSession s)
		{
			// Each update the server received is a JSON file in this folder; when the folder is
			// absent the result is an empty array rather than an exception.
			var folder = Path.Combine(s.Server.DataFolder, "received", "updates");
			return !Directory.Exists(folder) ? new JObject[0] : Directory.GetFiles(folder)
				.Select(f => JObject.Parse(File.ReadAllText(f))).Where(u => (string)u["kind"] == "UserPreferences").ToArray();
		}

		[Fact]
		public void TabletSaveStoresTheLanguageAndMessageAndSendsThem()
		{
			using (var s = SignedIn(tablet: true))
			{
				var screen = OpenAccount(s);
				Assert.StartsWith("Activity AccountActivity", screen);
				Assert.Contains("#Name \"Anna Jansen\"", screen);
				Assert.Contains("\"English\" [checked]", screen);
				Assert.Contains("#accountActivity_personalMessage \"Kind regards, Anna\"", screen);
				// Switches the language and edits the message, then saves; the screen read back is
				// the one after all four commands.
				screen = s.Run("tap Nederlands", "type accountActivity_personalMessage Groeten, Anna", "tap accountActivity_save_button", "wait");
				AppSession.AssertHome(screen);
				Assert.Contains("#language_selector_button_text \"NL\"", screen);
				var preferences = SalesAppApplication.UserData.User.Preferences;
				Assert.Equal("nl", preferences.DefaultLanguage);
				Assert.Equal("Groeten, Anna", preferences.PersonalMailMessage);
				// Single fails unless exactly one preferences update was sent, so a save must send
				// one update and no more.
				var meta = PreferenceUpdates(s).Single()["meta"];
				Assert.Equal("nl", (string)meta["default_language"]);
				Assert.Equal("Groeten, Anna", (string)meta["personal_mail_message"]);
				// seed.json in the server's data folder holds the server's user records; the saved
				// language has to appear there too, not only in the received update.
				var seed = JObject.Parse(File.ReadAllText(Path.Combine(s.Server.DataFolder, "seed.json")));
				Assert.Equal("nl", (string)seed["users"].First(u => (string)u["id"] == "u-anna")["preferences"]["default_language"]);
			}
		}

		[Fact]
		public void PhoneCancelKeepsThePreferencesAfterAnEarlierSave()
		{
			using (var s = SignedIn(tablet: false))
			{
				var screen = OpenAccount(s);
				// The newline right after the label means nothing follows it on that line, such as
				// an (invisible) or [disabled] marker.
				Assert.Contains("#accountActivity_save_button \"Save\"\n", screen);
				Assert.Contains("#accountActivity_personalMessage \"Kind regards, Anna\"", screen);
				s.Run("tap Français", "tap accountActivity_save_button", "wait");
				screen = OpenAccount(s);
				Assert.Contains("\"Français\" [checked]", screen);
				// Both fields are changed, then cancelled: the account content leaves the screen,
				// and neither change may reach the app or the server.
				screen = s.Run("tap English", "type accountActivity_personalMessage Bye", "tap accountActivity_cancel_button", "wait");
				Assert.DoesNotContain("accountActivity_accountContent", screen);
				Assert.Contains("#accountActivity_cancel_button \"Cancel\" (invisible)", screen);
				var preferences = SalesAppApplication.UserData.User.Preferences;
				Assert.Equal("fr", preferences.DefaultLanguage);
				Assert.Equal("Kind regards, Anna", preferences.PersonalMailMessage);
				// Still one update: the earlier French save, with none from the cancel.
				Assert.Equal("fr", (string)PreferenceUpdates(s).Single()["meta"]["default_language"]);
				screen = OpenAccount(s);
				Assert.Contains("\"Français\" [checked]", screen);
				Assert.Contains("#accountActivity_personalMessage \"Kind regards, Anna\"", screen);
			}
		}

		[Fact]
		public void SaveAndCancelStayUsableAfterTheScreenIsPausedAndResumed()
		{
			// Paused and resumed, as when the screen goes off and on or another screen covers it for a moment.
			using (var s = SignedIn(tablet: true))
			{
				Assert.StartsWith("Activity AccountActivity", OpenAccount(s));
				s.PauseAndResume();
				// With no commands, Run only reads the screen as it stands after the pause and
				// resume.
				var screen = s.Run();
				Assert.Contains("#accountActivity_save_button \"Save\"\n", screen);
				Assert.Contains("#accountActivity_cancel_button \"Cancel\"\n", screen);
				AppSession.AssertHome(s.Run("tap Nederlands", "tap accountActivity_save_button", "wait"));
				Assert.Equal("nl", SalesAppApplication.UserData.User.Preferences.DefaultLanguage);
				Assert.Equal("nl", (string)PreferenceUpdates(s).Single()["meta"]["default_language"]);
			}
			// The same check on the phone, where saving closes the account content.
			using (var s = SignedIn(tablet: false))
			{
				OpenAccount(s);
				s.PauseAndResume();
				var screen = s.Run();
				Assert.Contains("#accountActivity_save_button \"Save\"\n", screen);
				Assert.Contains("#accountActivity_cancel_button \"Cancel\"\n", screen);
				screen = s.Run("tap Français", "tap accountActivity_save_button", "wait");
				Assert.DoesNotContain("accountActivity_accountContent", screen);
				Assert.Equal("fr", SalesAppApplication.UserData.User.Preferences.DefaultLanguage);
				Assert.Equal("fr", (string)PreferenceUpdates(s).Single()["meta"]["default_language"]);
			}
		}
	}
}
