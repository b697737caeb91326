using System;

namespace BelroNex.Mono
{
	public static class Logger
	{
#if DEBUG
		public static bool DebugMode { get; set; } = true;
#else
		public static bool DebugMode { get; set; }
#endif

		public static void Debug (string tag, string fmt, params object[] args)
		{
			if (DebugMode)
				Write ("D", tag, fmt, args);
		}

		public static void Warning (string tag, string fmt, params object[] args)
		{
			Write ("W", tag, fmt, args);
		}

		private static void Write (string level, string tag, string fmt, object[] args)
		{
			// Messages that come already formatted may hold braces.
			Console.Error.WriteLine ("{0}/{1}: {2}", level, tag, args.Length > 0 ? string.Format (fmt, args) : fmt);
		}
	}
}
