using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SalesApp.Stubs.Backend;
using Xunit;

namespace SalesApp.Tests.CoreJobs
{
	/// <summary>
	/// A fresh HOME, the company server's stand-in on a free loopback port, and the app's AppData.
	/// Host is what LoginActivity passes as host when State.Backend (SALESAPP_BACKEND) is set.
	/// </summary>
	sealed class ServerSession : IDisposable
	{
		public BackendServer Server { get; } = new BackendServer();
		public AppData AppData { get; }
		public string Host { get; }

		public ServerSession()
		{
			TestHome.Fresh();
			Server.Start("http://127.0.0.1:0/");
			Host = Server.BaseUrl.TrimEnd('/');
			AppData = AppData.CreateNew();
		}

		/// <summary>Signs in as LoginActivity does and waits for the first sync (background pass included).</summary>
		public UserData SignIn(string email = "anna@example.com", string password = "secret", UserDataSynchronizer.ProgressDelegate progress = null)
		{
			Assert.True(AppData.Authentication.TryLogin(Host, email, password).Result);
			return Synced(AppData.ActiveUserData, progress);
		}

		/// <summary>Subscribes like LoginActivity, calls Synchronize(true) and waits until the run has ended without error.</summary>
		public static UserData Synced(UserData userData, UserDataSynchronizer.ProgressDelegate progress = null)
		{
			bool failed = false;
			userData.Synchronizer.SyncError += () => failed = true;
			if (progress != null)
			{
				userData.Synchronizer.SyncProgressUpdated += progress;
			}
			userData.Synchronize(true);
			Until(() => !userData.Synchronizer.IsRunning, 60);
			Assert.False(failed, "sync failed");
			return userData;
		}

		/// <summary>A bounded poll.</summary>
		public static void Until(Func<bool> done, int seconds = 30)
		{
			var watch = Stopwatch.StartNew();
			while (!done())
			{
				Assert.True(watch.Elapsed.TotalSeconds < seconds, "timed out");
				Thread.Sleep(50);
			}
		}

		/// <summary>The updates of this kind the server has received.</summary>
		public JObject[] Received(string kind)
		{
			var folder = Path.Combine(Server.DataFolder, "received", "updates");
			return !Directory.Exists(folder) ? new JObject[0] : Directory.GetFiles(folder, "*.json")
				.Select(f => Json(File.ReadAllText(f))).Where(u => (string)u["kind"] == kind).ToArray();
		}

		/// <summary>Parses JSON the way the server does, leaving date-like strings as they are.</summary>
		public static JObject Json(string text)
		{
			return JsonConvert.DeserializeObject<JObject>(text, new JsonSerializerSettings { DateParseHandling = DateParseHandling.None });
		}

		public string ReceivedPath(params string[] parts)
		{
			return Path.Combine(new[] { Server.DataFolder, "received" }.Concat(parts).ToArray());
		}

		/// <summary>Changes the server's seed.json and restarts it on the same address so it reads the change.</summary>
		public void EditSeed(Action<JObject> edit)
		{
			var file = Path.Combine(Server.DataFolder, "seed.json");
			var seed = Json(File.ReadAllText(file));
			edit(seed);
			File.WriteAllText(file, seed.ToString());
			Server.Stop();
			Server.Start(Server.BaseUrl, Server.DataFolder);
		}

		public void Dispose()
		{
			Server.Stop();
		}
	}
}
