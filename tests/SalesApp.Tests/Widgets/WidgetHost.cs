using System;
using System.IO;
using System.Linq;
using System.Threading;
using Android.Host;
using Android.OS;
using Android.Widget;
using SalesApp.Droid;
using SalesApp.Tests.Core;
using Xunit;

namespace SalesApp.Tests.Widgets
{
	/// <summary>
	/// The app started in-process by the host engine (phone), a user "u1" logged in with an active
	/// topic, and an empty activity whose Root holds the widgets under test.
	/// </summary>
	sealed class WidgetHost : IDisposable
	{
		public HostEngine Engine { get; }
		public UserData UserData { get; }
		public WidgetActivity Activity { get; }

		public WidgetHost(string topicName = "Topic")
		{
			TestHome.Fresh();
			Engine = new HostEngine(typeof(SalesAppApplication).Assembly, false, TextWriter.Null);
			Assert.True(Engine.Start());
			// Logged in after the start, on the application's own AppData, so the login screen
			// stays where it is.
			UserData = CoreSession.LogIn(SalesAppApplication.AppData, "u1");
			UserData.User.FirstName = "Anna";
			UserData.User.LastName = "Smith";
			UserData.Add(new Topic { Id = "t1", Name = topicName });
			UserData.ActiveTopic = UserData.Topics.First();
			Ui(() => Engine.TopActivity.StartActivity(typeof(WidgetActivity)));
			Activity = Assert.IsType<WidgetActivity>(Engine.TopActivity);
		}

		/// <summary>Runs f on the UI thread, rethrows what it throws, then lets the app settle.</summary>
		public T Ui<T>(Func<T> f)
		{
			T result = default;
			Exception error = null;
			using (var done = new ManualResetEventSlim())
			{
				new Handler(Looper.MainLooper).Post(() =>
				{
					try { result = f(); }
					catch (Exception e) { error = e; }
					finally { done.Set(); }
				});
				Assert.True(done.Wait(TimeSpan.FromSeconds(30)), "UI thread busy");
			}
			if (error != null)
			{
				throw new Exception("on the UI thread", error);
			}
			Engine.Settle(TimeSpan.FromSeconds(30));
			return result;
		}

		public void Ui(Action a) => Ui(() => { a(); return 0; });

		/// <summary>Runs a host command (tap, type, item...) and fails on its error or a crash.</summary>
		public string Run(string command)
		{
			int crashes = Engine.Errors.Count;
			var output = Engine.Run(command);
			Assert.DoesNotContain("error:", output);
			Assert.True(crashes == Engine.Errors.Count, string.Join("\n", Engine.Errors.Skip(crashes)));
			return output;
		}

		public void Dispose()
		{
			Engine.Dispose();
		}
	}

	public class WidgetActivity : Android.App.Activity
	{
		public LinearLayout Root { get; private set; }

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			Root = new LinearLayout(this) { Orientation = Orientation.Vertical };
			SetContentView(Root);
		}
	}
}
