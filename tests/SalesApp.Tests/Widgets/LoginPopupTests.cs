/*
 * Tests two popups through WidgetHost, which builds them on the UI thread and drives them with
 * typed host commands. The login test expects one LoginClick per tap of LoginButton. The first tap
 * carries the email, and the second, after switching to password input, carries the password, with
 * the organization on both. The register test expects one RegisterClick carrying a User built from
 * the typed fields and the chosen language key.
 */
using System.Collections.Generic;
using Android.Graphics;
using SalesApp.Droid.Fragments;
using SalesApp.Droid.Widgets;
using Xunit;

namespace SalesApp.Tests.Widgets
{
	public class LoginPopupTests
	{
		[Fact]
		public void LogInPopupSendsTheEmailThenThePassword()
		{
			using (var host = new WidgetHost())
			{
				var clicks = new List<LoginArgs>();
				var popup = host.Ui(() =>
				{
					var p = new LogInPopup(host.Activity, Color.Blue, Color.White);
					p.LoginClick += (sender, args) => clicks.Add(args);
					p.ShowOrganization();
					p.Show();
					return p;
				});
				host.Run("type Organization example");
				host.Run("type Login anna@example.com");
				host.Run("tap LoginButton");
				// From here the test expects the Login field to take the password, so the second
				// event should carry a null email.
				host.Ui(() => { popup.InputPassword = true; });
				Assert.Contains("hint=\"Password\"", host.Engine.Screen());
				host.Run("type Login secret");
				// The disabled state is checked on screen, then re-enabled so the final tap can
				// fire.
				host.Ui(() => popup.DisableUI());
				Assert.Contains("#LoginButton \"Sign in\" [disabled]", host.Engine.Screen());
				host.Ui(() => popup.EnabledUI());
				host.Run("tap LoginButton");
				Assert.Equal(2, clicks.Count);
				Assert.Equal(("anna@example.com", (string)null, "example"), (clicks[0].Email, clicks[0].Password, clicks[0].Organization));
				Assert.Equal(((string)null, "secret", "example"), (clicks[1].Email, clicks[1].Password, clicks[1].Organization));
				host.Ui(() => popup.Dismiss(true));
				Assert.DoesNotContain("LogInPopup", host.Engine.Screen());
			}
		}

		[Fact]
		public void RegisterPopupRaisesTheNewUserWithTheLanguageKey()
		{
			using (var host = new WidgetHost())
			{
				var users = new List<User>();
				host.Ui(() =>
				{
					// Keys map to display names; tapping "Nederlands" should yield the key "nl" in
					// the raised user's preferences.
					var p = new RegisterPopup(host.Activity, new Dictionary<string, string> { ["en"] = "English", ["nl"] = "Nederlands" }, Color.Blue, Color.White);
					p.HidePassword();
					p.ShowQuatenexId();
					p.RegisterClick += (sender, user) => users.Add(user);
					p.Show();
				});
				// A hidden password field stays in the screen text, marked gone.
				Assert.Contains("#Password hint=\"Password\" (gone)", host.Engine.Screen());
				host.Run("type FirstName Carl");
				host.Run("type LastName Berg");
				host.Run("type Email carl@example.com");
				host.Run("type QuatenexID Q9");
				host.Run("tap CRTypefaceSpinnerContent");
				host.Run("tap Nederlands");
				host.Run("tap RegisterButton");
				var u = Assert.Single(users);
				Assert.Equal(("Carl", "Berg", "carl@example.com", "Q9", "nl"), (u.FirstName, u.LastName, u.Username, u.QuatenexId, u.Preferences.DefaultLanguage));
			}
		}
	}
}
