/*
 * Widget tests build each control on the host's UI thread inside a WidgetHost and attach it to the
 * activity's root. They then drive it with host.Run tap commands and check the screen text or the
 * values captured from its events. They cover the user and language drop-downs' events,
 * recolouring a TypefaceSpinner through IBackgroundColorable, and a Flyout whose language label
 * follows UserData until its activity finishes.
 */
using System.Collections.Generic;
using Android.Graphics;
using Android.Graphics.Drawables;
using SalesApp.Droid;
using SalesApp.Droid.Adapters;
using SalesApp.Droid.Widgets;
using SalesApp.Droid.Widgets.Interfaces;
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
				// The view is built, wired and added on the UI thread before any tap runs.
				host.Ui(() =>
				{
					var dropDown = new UserDropDown(host.Activity);
					dropDown.UserDropDownClick += (sender, tag) => clicks.Add(tag);
					host.Activity.Root.AddView(dropDown);
				});

				host.Run("tap UDRSettingsImage");
				// Opening the drop-down shows the user's name.
				Assert.Contains("Anna Smith", host.Engine.Screen());
				host.Run("tap SwitchUser");
				host.Run("tap ManageLeads");
				host.Run("tap AccountSettings");
				// Each entry raises its own fixed tag, collected in tap order.
				Assert.Equal(new[] { "SWITCH_USER_FRAGMENT", "LEADS_ACTIVITY", "ACCOUNT_FRAGMENT" }, clicks);
			}
		}

		[Fact]
		public void LanguageDropDownRaisesTheKeyOfTheTappedLanguage()
		{
			using (var host = new WidgetHost())
			{
				var selected = new List<string>();
				// English starts as the selected language, and Deutsch is the one to be tapped.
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

		[Fact]
		public void ASpinnerColouredThroughTheColourableInterfaceRecoloursItsContent()
		{
			using (var host = new WidgetHost())
			{
				var spinner = host.Ui(() =>
				{
					var s = new TypefaceSpinner(host.Activity, null);
					host.Activity.Root.AddView(s);
					return s;
				});

				// The call goes through the interface cast, so the spinner's interface
				// implementation is what gets tested.
				host.Ui(() => ((IBackgroundColorable)spinner).SetBackgroundColor(Color.Red));
				var content = (GradientDrawable)spinner.FindViewById(Resource.Id.CRTypefaceSpinnerContent).Background;
				Assert.Equal(Color.Red.ToArgb(), content.Color);
				// The colour goes to the content's GradientDrawable; the spinner's own background
				// must not be replaced by a ColorDrawable.
				Assert.IsNotType<ColorDrawable>(spinner.Background);
			}
		}

		[Fact]
		public void AFlyoutFollowsTheLanguageUntilItsActivityEnds()
		{
			using (var host = new WidgetHost())
			{
				var flyout = host.Ui(() =>
				{
					var f = new Flyout(host.Activity);
					host.Activity.Root.AddView(f);
					return f;
				});
				// The label is fetched once, so the same view is read after the activity ends.
				var language = flyout.FindViewById<TypefaceTextView>(Resource.Id.language_selector_button_text);
				host.Ui(() => host.UserData.CurrentLanguage = "en");
				// The label shows the language key in upper case.
				Assert.Equal("EN", language.Text);

				// The activity is finished on the UI thread and must report itself destroyed.
				host.Ui(() => host.Activity.Finish());
				Assert.True(host.Activity.IsDestroyed);
				host.Ui(() => host.UserData.CurrentLanguage = "de");
				// After the activity ends, a language change no longer reaches the label.
				Assert.Equal("EN", language.Text);
			}
		}
	}
}
