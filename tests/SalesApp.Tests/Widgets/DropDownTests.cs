using System.Collections.Generic;
using Android.Graphics;
using SalesApp.Droid;
using SalesApp.Droid.Adapters;
using SalesApp.Droid.Widgets;
using Xunit;

namespace SalesApp.Tests.Widgets
{
	public class DropDownTests
	{
		[Fact]
		public void UserDropDownRaisesTheTagOfTheTappedEntry()
		{
			using (var host = new WidgetHost())
			{
				var clicks = new List<string>();
				host.Ui(() =>
				{
					var dropDown = new UserDropDown(host.Activity);
					dropDown.UserDropDownClick += (sender, tag) => clicks.Add(tag);
					host.Activity.Root.AddView(dropDown);
				});

				host.Run("tap UDRSettingsImage");
				Assert.Contains("Anna Smith", host.Engine.Screen());
				host.Run("tap SwitchUser");
				host.Run("tap ManageLeads");
				host.Run("tap AccountSettings");
				Assert.Equal(new[] { "SWITCH_USER_FRAGMENT", "LEADS_ACTIVITY", "ACCOUNT_FRAGMENT" }, clicks);
			}
		}

		[Fact]
		public void LanguageDropDownRaisesTheKeyOfTheTappedLanguage()
		{
			using (var host = new WidgetHost())
			{
				var selected = new List<string>();
				var languages = new List<LanguageAdapterModel> { new LanguageAdapterModel("English", "en", true), new LanguageAdapterModel("Deutsch", "de", false) };
				host.Ui(() =>
				{
					var dropDown = new LanguageDropDown(host.Activity);
					dropDown.InitializeLanguageList(languages, Color.Red);
					dropDown.SelectCurrenLanguage += (sender, key) => selected.Add(key);
					host.Activity.Root.AddView(dropDown);
				});

				host.Run("tap LanguageDropButton");
				Assert.Contains("\"Deutsch\"", host.Engine.Screen());
				host.Run("tap Deutsch");
				Assert.Equal(new[] { "de" }, selected);
				// The tapped language carries the tick now.
				Assert.False(languages[0].Selected);
				Assert.True(languages[1].Selected);
			}
		}
	}
}
