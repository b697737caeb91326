// Stand-in for the analytics Java library's Hit (com/google/android/apps/analytics/Hit) and for its dispatch service.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Android.Runtime;

namespace GoogleAnalytics
{
    /// <summary>One queued hit: a page view, an event, a transaction or an item, with the session data it carries.</summary>
    [JavaClassStandIn("com/google/android/apps/analytics/Hit")]
    public class Hit
    {
        public Hit(string type)
        {
            Fields["type"] = type;
        }

        public Dictionary<string, object> Fields { get; } = new Dictionary<string, object>();

        public string Type => (string)Fields["type"];

        public string ToLine() => JsonSerializer.Serialize(Fields);
    }

    /// <summary>
    /// The service the tracker dispatches to: it appends each hit it is handed, one JSON line each, to
    /// analytics-hits.log beside the app's data (the Personal folder).
    /// </summary>
    public static class HitService
    {
        public const string FileName = "analytics-hits.log";
        static readonly object gate = new object();

        public static string FilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), FileName);

        public static void Send(IEnumerable<Hit> hits)
        {
            lock (gate)
            {
                string received = DateTime.UtcNow.ToString("o");
                foreach (Hit hit in hits)
                {
                    if (!hit.Fields.ContainsKey("time"))
                        hit.Fields["time"] = received;
                }
                File.AppendAllLines(FilePath, hits.Select(h => h.ToLine()));
            }
        }

        public static string[] ReceivedLines()
        {
            lock (gate)
                return File.Exists(FilePath) ? File.ReadAllLines(FilePath) : new string[0];
        }
    }
}
