using System;
using System.IO;
using Xunit;

// Tests share HOME (the data folder lives under it), so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SalesApp.Tests
{
	/// <summary>
	/// Points HOME at a fresh folder holding Documents, where the app keeps its data.
	/// </summary>
	public static class TestHome
	{
		public static string Fresh()
		{
			string home = Path.Combine(Path.GetTempPath(), "salesapp-tests", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(home, "Documents"));
			Environment.SetEnvironmentVariable("HOME", home);
			return Path.Combine(home, "Documents");
		}
	}
}
