// Stand-in for the phone, its screen and its user: loads the app, starts it on the Android stand-in, and runs host commands from a script or standard input.
using System;
using System.IO;
using System.Reflection;
using Android.Host;

namespace AndroidHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            bool tablet = false;
            string script = null, appPath = null;
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--tablet":
                        tablet = true;
                        break;
                    case "--script":
                        script = args[++i];
                        break;
                    case "--app":
                        appPath = args[++i];
                        break;
                    case "--log":
                        Device.Log = Console.Error;
                        break;
                    default:
                        Console.Error.WriteLine("usage: AndroidHost [--tablet] [--script FILE] [--app PATH.dll] [--log]");
                        return 2;
                }
            }
            appPath = Path.GetFullPath(appPath ?? Path.Combine(AppContext.BaseDirectory, "SalesApp.Droid.dll"));
            if (!File.Exists(appPath))
            {
                Console.WriteLine("There is no launcher activity in the build: " + appPath + " does not exist.");
                return 1;
            }
            var app = Assembly.LoadFrom(appPath);
            using (var engine = new HostEngine(app, tablet, Console.Out))
            {
                if (!engine.Start())
                {
                    Console.WriteLine("There is no launcher activity in the build: " + app.GetName().Name + " has no [Activity(MainLauncher = true)].");
                    return 1;
                }
                using (var input = script == null ? Console.In : File.OpenText(script))
                    engine.RunScript(input);
            }
            return 0;
        }
    }
}
