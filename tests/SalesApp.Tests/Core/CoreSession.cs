using System.Linq;
using BelroNex.Mono;
using Xunit;

namespace SalesApp.Tests.Core
{
	/// <summary>
	/// Logs a user in the way the app does (Register + activate), with a loopback backend that
	/// refuses connections, so the sync started on login fails fast.
	/// </summary>
	static class CoreSession
	{
		public const string DeadBackend = "http://127.0.0.1:1";

		public static UserData LogIn(AppData appData, string id, string username = null)
		{
			appData.Authentication.Register(new User { Id = id, Username = username ?? id, Password = "pw", Backend = DeadBackend }, true);
			Assert.Equal(id, appData.ActiveUserData.User.Id);
			return appData.ActiveUserData;
		}

		/// <summary>A fresh home, a logged-in user and an active topic "t1".</summary>
		public static UserData WithTopic()
		{
			TestHome.Fresh();
			var userData = LogIn(AppData.CreateNew(), "u1");
			userData.Add(new Topic { Id = "t1", Name = "Topic" });
			userData.ActiveTopic = userData.Topics.First();
			return userData;
		}
	}
}
