/*
 * Runs the sign-in flows against the backend stub of ServerSession. Discover reports whether an
 * email exists, whether it needs a password and whether it may register. A wrong password in
 * TryLogin stores no user. RegisterNew refuses an existing email and signs in a new one.
 */
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace SalesApp.Tests.CoreJobs
{
	public class SignInTests
	{
		[Fact]
		public async Task DiscoverTellsExistsPasswordAndRegister()
		{
			using (var s = new ServerSession())
			{
				var anna = await s.AppData.Authentication.Discover(s.Host, "anna@example.com");
				Assert.True(anna.Exists);
				Assert.True(anna.NeedAuth);
				Assert.Null(anna.User);

				var newcomer = await s.AppData.Authentication.Discover(s.Host, "new@example.org");
				Assert.False(newcomer.Exists);
				Assert.True(newcomer.CanRegister);
				// On the same host a new email may register under one domain and not under
				// another.
				Assert.False((await s.AppData.Authentication.Discover(s.Host, "new@elsewhere.example")).CanRegister);

				// No password needed: LoginActivity registers the discovered user as it is and syncs.
				var bob = await s.AppData.Authentication.Discover(s.Host, "bob@example.com");
				Assert.True(bob.Exists);
				Assert.False(bob.NeedAuth);
				// The discovered User is registered as Discover returned it, with only the backend
				// and an empty password filled in.
				var user = bob.User;
				user.Backend = s.Host;
				user.Password = string.Empty;
				s.AppData.Authentication.Register(user, true);
				var userData = ServerSession.Synced(s.AppData.ActiveUserData);
				Assert.Equal("u-bob", userData.User.Id);
				Assert.True(userData.User.InitialSyncDone);
				Assert.Equal(new[] { "t-pumps", "t-valves" }, userData.Topics.Select(t => t.Id).OrderBy(id => id));
			}
		}

		[Fact]
		public async Task WrongPasswordStoresNothingRightPasswordSignsIn()
		{
			using (var s = new ServerSession())
			{
				Assert.False(await s.AppData.Authentication.TryLogin(s.Host, "anna@example.com", "wrong"));
				Assert.False(s.AppData.Authentication.HasActive);
				// After the failed login no user is active and none is stored.
				Assert.Equal(0, s.AppData.Users.Count());

				var userData = s.SignIn();
				Assert.Equal("u-anna", s.AppData.Authentication.User.Id);
				var stored = s.AppData.Get<User>("u-anna");
				// The stored user keeps the typed password and the Host it signed in to.
				Assert.Equal("secret", stored.Password);
				Assert.Equal(s.Host, stored.Backend);
				Assert.Equal("Anna", stored.FirstName);
			}
		}

		[Fact]
		public async Task RegisterAddsTheUserOnTheServerAndSignsIn()
		{
			using (var s = new ServerSession())
			{
				// anna already exists, so RegisterNew returns false.
				Assert.False(await s.AppData.Authentication.RegisterNew(s.Host, "anna@example.com", "A", "B", "", "en"));
				Assert.True(await s.AppData.Authentication.RegisterNew(s.Host, "new@example.org", "Nina", "Neu", "", "nl"));
				var user = s.AppData.Authentication.User;
				Assert.Equal("new@example.org", user.Username);
				// The new user holds a nonempty password although RegisterNew was given none.
				Assert.False(string.IsNullOrEmpty(user.Password));
				var userData = ServerSession.Synced(s.AppData.ActiveUserData);
				// The language given at registration arrives in the preferences after the first
				// sync.
				Assert.Equal("nl", userData.User.Preferences.DefaultLanguage);
				Assert.Equal(new[] { "t-pumps" }, userData.Topics.Select(t => t.Id));
				// The server has written the new user into its seed.json.
				Assert.Contains("new@example.org", System.IO.File.ReadAllText(System.IO.Path.Combine(s.Server.DataFolder, "seed.json")));
			}
		}
	}
}
