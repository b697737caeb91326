using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.Host;
using SalesApp.Droid;
using SalesApp.Stubs.Backend;
using Xunit;

namespace SalesApp.Tests.AppJobs
{
	/// <summary>
	/// A fresh HOME, the company server's stand-in on a free loopback port, SALESAPP_BACKEND
	/// pointing at it, and the app started through the host engine that stubs/AndroidHost uses.
	/// </summary>
	sealed class AppSession : IDisposable
	{
		public BackendServer Server { get; } = new BackendServer();
		public HostEngine Engine { get; private set; }
		public bool Tablet { get; }

		public AppSession(bool tablet = false)
		{
			Tablet = tablet;
			TestHome.Fresh();
			Server.Start("http://127.0.0.1:0/");
			Environment.SetEnvironmentVariable("SALESAPP_BACKEND", Server.BaseUrl.TrimEnd('/'));
			Start();
		}

		/// <summary>Starts the app as Android does after the process was ended, on the same data.</summary>
		public void Start()
		{
			Engine?.Dispose();
			Engine = new HostEngine(typeof(SalesAppApplication).Assembly, Tablet, TextWriter.Null);
			Assert.True(Engine.Start());
			Assert.Empty(Engine.Errors);
		}

		/// <summary>Runs host commands and returns the screen after them; the app must not crash.</summary>
		public string Run(params string[] lines)
		{
			foreach (var line in lines)
			{
				var printed = Engine.Run(line);
				Assert.DoesNotContain("error:", printed);
			}
			Assert.Empty(Engine.Errors);
			return Engine.Screen();
		}

		/// <summary>Runs a on the UI thread, fails on what it throws, then lets the app settle.</summary>
		public void OnUi(Action a)
		{
			Exception error = null;
			using (var done = new ManualResetEventSlim())
			{
				new Android.OS.Handler(Android.OS.Looper.MainLooper).Post(() => { try { a(); } catch (Exception e) { error = e; } finally { done.Set(); } });
				Assert.True(done.Wait(TimeSpan.FromSeconds(30)), "UI thread busy");
			}
			Assert.Null(error);
			Engine.Settle(Engine.WaitLimit);
		}

		/// <summary>Pauses the top activity, not stopping it, then resumes it, as a screen laid over it for a moment does.</summary>
		public void PauseAndResume()
		{
			var activity = Engine.TopActivity;
			foreach (var step in new[] { "PerformPause", "PerformResume" })
			{
				OnUi(() => typeof(Android.App.Activity).GetMethod(step, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(activity, null));
			}
		}

		/// <summary>The organisation and e-mail step of the full login the built-in config asks for.</summary>
		public string Discover(string email)
		{
			return Tablet
				? Run("type Organization example", "type Login " + email, "tap LoginButton")
				: Run("type organization_edittext example", "type login_edittext " + email, "tap login_button");
		}

		public string Password(string password)
		{
			return Tablet ? Run("type Login " + password, "tap LoginButton") : Run("type login_edittext " + password, "tap login_button");
		}

		public static void AssertHome(string screen)
		{
			Assert.StartsWith("Activity HomeActivity", screen);
			Assert.Contains("#CategoryHeader \"Centrifugal pumps\"", screen);
			Assert.Contains("#CategoryHeader \"Spare parts\"", screen);
		}

		public void Dispose()
		{
			Engine?.Dispose();
			Server.Stop();
			Environment.SetEnvironmentVariable("SALESAPP_BACKEND", null);
		}
	}
}
