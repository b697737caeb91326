/*
 * Checks that values written through one Defaults instance are read by a new one, and that
 * IntervalRun keeps its last run under its key so that a new instance sees it.
 */
using System;
using BelroNex.Mono;
using Xunit;

namespace SalesApp.Tests.Core
{
	public class DefaultsTests
	{
		[Fact]
		public void ValuesSurviveARestart()
		{
			TestHome.Fresh();
			var date = new DateTime(2015, 3, 4, 5, 6, 7);
			var before = new Defaults();
			before.SetValue("ClientId", "abc");
			// A value set to null reads back as null, the same as a key that was never set.
			before.SetValue("Cleared", null);
			before.SetBoolean("Flag", true);
			before.SetDate("When", date);

			var after = new Defaults();
			Assert.Equal("abc", after.GetValue("ClientId"));
			Assert.Null(after.GetValue("Cleared"));
			Assert.True(after.GetBoolean("Flag"));
			Assert.Equal(date, after.GetDate("When"));
			Assert.Null(after.GetValue("Missing"));
		}

		[Fact]
		public void IntervalRunHonoursTheInterval()
		{
			TestHome.Fresh();
			// The Guid gives each run of the test a key of its own.
			string key = "SyncInterval|" + Guid.NewGuid();
			var hourly = new IntervalRun(key, TimeSpan.FromHours(1));
			Assert.True(hourly.ShouldRun);

			hourly.MarkAsRan();
			Assert.False(hourly.ShouldRun);
			Assert.False(new IntervalRun(key, TimeSpan.FromHours(1)).ShouldRun);
			// A zero interval makes the run due again right after MarkAsRan.
			Assert.True(new IntervalRun(key, TimeSpan.Zero).ShouldRun);
		}
	}
}
