using System.Collections.Generic;

namespace BelroNex.Mono
{
	public static class Analytics
	{
		private static readonly Dictionary<string, string> customVariables = new Dictionary<string, string> ();

		public static IDictionary<string, string> CustomVariables { get { return customVariables; } }

		public static void AddCustomVariable (string name, string value)
		{
			lock (customVariables)
				customVariables [name] = value;
		}
	}
}
