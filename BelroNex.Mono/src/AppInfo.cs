using System;
using System.Reflection;

namespace BelroNex.Mono
{
	/// <summary>
	/// Name and version of the running app (its entry assembly), and the OS version.
	/// </summary>
	public static class AppInfo
	{
		private static AssemblyName App { get { return (Assembly.GetEntryAssembly () ?? typeof (AppInfo).Assembly).GetName (); } }

		public static string Name { get { return App.Name; } }
		public static string Version { get { return App.Version.ToString (); } }
		public static string OSVersion { get { return Environment.OSVersion.VersionString; } }
	}
}
