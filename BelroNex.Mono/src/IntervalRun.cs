using System;

namespace BelroNex.Mono
{
	/// <summary>
	/// Tells whether the interval has passed since the last run under this key; the last run is kept in Defaults.
	/// </summary>
	public class IntervalRun
	{
		private readonly string key;
		private readonly TimeSpan interval;

		public IntervalRun (string key, TimeSpan interval)
		{
			this.key = key;
			this.interval = interval;
		}

		public bool ShouldRun { get { return DateTime.UtcNow - Defaults.Instance.GetDate (key) >= interval; } }

		public void MarkAsRan ()
		{
			Defaults.Instance.SetDate (key, DateTime.UtcNow);
		}
	}
}
