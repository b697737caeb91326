/*
 * Covers the sign-in paths on phone and tablet layouts by typing and tapping through host commands
 * and reading the rendered screen. It then checks the app's state: whether authentication is
 * active, which user and backend were stored, and whether the first sync finished. The e-mail
 * address chooses the path the server takes: password needed, no password, registration allowed,
 * or refused. The last tests reach into the login fragment on the UI thread to check that showing
 * a state twice does not stack popups or handlers.
 */
using System;
using Android.Widget;
using SalesApp.Droid.Fragments;
using SalesApp.Droid;
using Xunit;

namespace SalesApp.Tests.AppJobs
{
	/// <summary>
	/// The app's start and sign-in paths, run on the host engine against the server's stand-in.
	/// </summary>
	public class SignInTests
	{
		[Fact]
		public void OpensOnTheSignInScreenWithOrganisationAndEmail()
		{
			using (var s = new AppSession())
			{
				// With no commands, Run just returns the first screen after start-up.
				var screen = s.Run();
				Assert.StartsWith("Activity LoginActivity", screen);
				Assert.Contains("TypefaceEditText #organization_edittext hint=\"Organization\"\n", screen);
				Assert.Contains("TypefaceEditText #login_edittext hint=\"Email\"\n", screen);
				Assert.Contains("RelativeLayout #registration_resgistration_form (gone)", screen);
			}
		}

		[Fact]
		public void EmailThatNeedsAPasswordAsksForIt()
		{
			using (var s = new AppSession())
			{
				var screen = s.Discover("anna@example.com");
				Assert.Contains("#label_edittext \"Enter your password to sign in:\"", screen);
				// After the e-mail step the organisation field is hidden and the same login field
				// takes the password, so its hint changes.
				Assert.Contains("#organization_edittext \"example\" (gone)", screen);
				Assert.Contains("#login_edittext hint=\"Password\"", screen);
				Assert.False(SalesAppApplication.AppData.Authentication.HasActive);
			}
		}

		[Fact]
		public void WrongPasswordShowsTheErrorAndTheFormStaysUsable()
		{
			using (var s = new AppSession(tablet: true))
			{
				s.Discover("anna@example.com");
				var screen = s.Password("wrong");
				Assert.Contains("Toast \"Sign-in failed. Please check your password.\"", screen);
				Assert.Contains("Dialog LogInPopup", screen);
				// No control may stay disabled after the failure, and signing in again with the
				// right password must still reach home.
				Assert.DoesNotContain("[disabled]", screen);
				Assert.False(SalesAppApplication.AppData.Authentication.HasActive);
				AppSession.AssertHome(s.Password("secret"));
			}
		}

		[Fact]
		public void RightPasswordShowsTheSyncProgressThenHome()
		{
			using (var s = new AppSession())
			{
				s.Discover("anna@example.com");
				// The loading views belong to the login screen, which is gone once home shows.
				var loadingText = s.Engine.TopActivity.FindViewById<TextView>(Resource.Id.loadingText);
				var progressBar = s.Engine.TopActivity.FindViewById<ProgressBar>(Resource.Id.loginPhoneProgressBar);
				var screen = s.Password("secret");
				// The last progress shown before home is the end of the media update, at 100.
				Assert.Equal("Updating media (100)", loadingText.Text);
				Assert.Equal(100, progressBar.Progress);
				AppSession.AssertHome(screen);
				Assert.Equal("u-anna", SalesAppApplication.UserData.User.Id);
				Assert.True(SalesAppApplication.UserData.User.InitialSyncDone);
				Assert.Equal("t-pumps", SalesAppApplication.UserData.ActiveTopic.Id);
			}
		}

		[Fact]
		public void TabletSignsInToHomeWithTheCategoryListBesideTheHomePanel()
		{
			using (var s = new AppSession(tablet: true))
			{
				// Tablet layouts use other view ids, such as Organization here where the phone has
				// organization_edittext.
				Assert.Contains("TypefaceEditText #Organization hint=\"Organization\"", s.Run());
				s.Discover("anna@example.com");
				var screen = s.Password("secret");
				AppSession.AssertHome(screen);
				Assert.Contains("TopBarTab #TopBarTab", screen);
				Assert.Contains("ImageView #HomeImageView", screen);
				Assert.Contains("TypefaceTextView \"Welcome\"", screen);
			}
		}

		[Fact]
		public void EmailThatNeedsNoPasswordSignsInAtOnceAndSyncs()
		{
			using (var s = new AppSession())
			{
				var screen = s.Discover("bob@example.com");
				AppSession.AssertHome(screen);
				var user = SalesAppApplication.UserData.User;
				Assert.Equal("u-bob", user.Id);
				// The stored backend is the server address without its trailing slash, the same
				// value the session put in SALESAPP_BACKEND.
				Assert.Equal(s.Server.BaseUrl.TrimEnd('/'), user.Backend);
				Assert.True(user.InitialSyncDone);
			}
		}

		[Fact]
		public void EmailThatMayRegisterOpensTheFormAndRegisteringSignsInAndSyncs()
		{
			using (var s = new AppSession())
			{
				var screen = s.Discover("new@example.org");
				Assert.Contains("RelativeLayout #registration_login_form (gone)", screen);
				Assert.Contains("#firstname_widget hint=\"First name\"", screen);
				Assert.Contains("#lastname_widget hint=\"Last name\"", screen);
				Assert.Contains("#password_edittext hint=\"Password\"", screen);
				// The language list is the app's account languages; before the first sync those of the built-in config.
				screen = s.Run("tap CRTypefaceSpinnerContent");
				Assert.Contains("Dialog AlertDialog", screen);
				Assert.Contains("\"English\"", screen);
				Assert.Contains("#CRTypefaceSpinnerText \"English\"", s.Run("tap English"));
				// Registering with names and a password signs the new user in and leads home with
				// no separate sign-in step.
				screen = s.Run("type firstname_widget Nina", "type lastname_widget Neu", "type password_edittext pw", "tap registration_button");
				AppSession.AssertHome(screen);
				var user = SalesAppApplication.UserData.User;
				Assert.Equal("new@example.org", user.Username);
				Assert.Equal("Nina", user.FirstName);
				Assert.Equal(s.Server.BaseUrl.TrimEnd('/'), user.Backend);
			}
		}

		[Fact]
		public void UnknownEmailThatMayNotRegisterShowsItsError()
		{
			using (var s = new AppSession(tablet: true))
			{
				var screen = s.Discover("nobody@elsewhere.example");
				Assert.Contains("Toast \"There is no account for this e-mail address and a new one cannot be registered.\"", screen);
				// The typed address stays in the Login field.
				Assert.Contains("#Login \"nobody@elsewhere.example\"", screen);
				Assert.DoesNotContain("[disabled]", screen);
				Assert.False(SalesAppApplication.AppData.Authentication.HasActive);
			}
		}

		[Fact]
		public void StartedAgainAfterASignInTheAppGoesStraightHome()
		{
			using (var s = new AppSession())
			{
				s.Discover("anna@example.com");
				s.Password("secret");
				// Start ends the engine and starts a new one on the same data, as after the
				// process ended; the stored sign-in leads straight home.
				s.Start();
				var screen = s.Run();
				AppSession.AssertHome(screen);
				Assert.Equal("u-anna", SalesAppApplication.UserData.User.Id);
			}
		}

		/// <summary>Runs a on the UI thread, as the login activity calls its screen, then lets the app settle.</summary>
		static T LoginScreen<T>(AppSession s) where T : Android.Support.V4.App.Fragment
		{
			// Takes the fragment in the login content frame of the top activity; Assert.IsType
			// fails the test unless it is exactly T.
			return Assert.IsType<T>(((Android.Support.V4.App.FragmentActivity)s.Engine.TopActivity).SupportFragmentManager.FindFragmentById(Resource.Id.login_fragment_content));
		}

		[Fact]
		public void ALoadingPopupShownAgainIsStillHiddenByOneHide()
		{
			using (var s = new AppSession(tablet: true))
			{
				var login = LoginScreen<LoginFragmentTab>(s);
				// ShowLoading is called twice, then HideLoading once: there must be one
				// LoadingPopup dialog, and the single hide must remove it.
				s.OnUi(() => { login.ShowLoading(); login.ShowLoading(); });
				var screen = s.Run();
				Assert.Single(screen.Split('\n'), l => l.StartsWith("Dialog LoadingPopup"));
				s.OnUi(() => login.HideLoading());
				Assert.DoesNotContain("LoadingPopup", s.Run());
			}
		}

		[Fact]
		public void ThePhoneDiscoverStepShownAgainSendsOneSignInPerTap()
		{
			using (var s = new AppSession())
			{
				var login = LoginScreen<LoginFragmentPhone>(s);
				int clicks = 0;
				s.OnUi(() =>
				{
					// The handler is wrapped to count its calls, and the discover step is shown a
					// second time; one tap of the login button must still call the wrapped handler
					// exactly once.
					var send = login.OnLoginClick;
					login.OnLoginClick = args => { clicks++; send(args); };
					login.ShowStateDiscoverFullLogin();
				});
				var screen = s.Discover("anna@example.com");
				Assert.Equal(1, clicks);
				Assert.Contains("#login_edittext hint=\"Password\"", screen);
			}
		}
	}
}
