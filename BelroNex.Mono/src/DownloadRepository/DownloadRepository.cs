using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using BelroNex.Mono;
using BelroNex.Mono.Model;

namespace BelroNex.DownloadRepository
{
	/// <summary>
	/// Files wanted by groups (users), one local file per URL. Registrations are kept in
	/// "&lt;name&gt;.db", the files in the folder "&lt;name&gt;" beside it, named by the URL's hash.
	/// </summary>
	public class DownloadRepository : AbstractDataManager
	{
		private static readonly HttpClient sharedClient = new HttpClient ();

		private readonly string name;
		private readonly HttpClient client;
		private readonly Dictionary<string, Task<Download>> running = new Dictionary<string, Task<Download>> ();

		public DownloadRepository (string name) : this (name, null) { }

		/// <summary>
		/// A null client uses one shared HttpClient.
		/// </summary>
		public DownloadRepository (string name, HttpClient client)
		{
			this.name = name;
			this.client = client ?? sharedClient;
			FileManager = new FileManager (Path.Combine (DatabaseFolder, name));
		}

		public override string DatabaseName { get { return name; } }

		public override void SetupTypes ()
		{
			RegisterType<Registration> ();
		}

		public FileManager FileManager { get; private set; }

		/// <summary>
		/// Records that group wants url at this priority. Several things may want one url, so it keeps
		/// the highest priority asked for; with redownloadWhenModified a changed modified stamp marks
		/// the file for a new download.
		/// </summary>
		public void Register (string url, int priority, string group, string modified, bool redownloadWhenModified)
		{
			if (string.IsNullOrEmpty (url)) return;
			string id = string.Format ("{0}--{1}", group, UrlUtils.HashForUrl (url));
			var existing = Exists<Registration> (id) ? Get<Registration> (id) : null;
			var registration = new Registration {
				Id = id, Url = url, Group = group, Priority = existing == null ? priority : Math.Max (existing.Priority, priority), Modified = modified,
				Stale = existing != null && (existing.Stale || (redownloadWhenModified && existing.Modified != modified)),
			};
			if (existing == null)
				AddSync (registration);
			else
				UpdateSync (registration);
		}

		/// <summary>
		/// Downloads the registered files of group (null: every group) with a priority from
		/// minimumPriority up to maximumPriority (null: no maximum) that are missing or stale.
		/// </summary>
		public Task<Download>[] DownloadAll (int minimumPriority, int? maximumPriority, string group)
		{
			var wanted = GetAll<Registration> ().ToList ().Where (r =>
				r.Priority >= minimumPriority && (maximumPriority == null || r.Priority <= maximumPriority) && (group == null || r.Group == group));
			return wanted.Where (r => r.Stale || !IsDownloaded (r.Url))
				.OrderByDescending (r => r.Priority)
				.GroupBy (r => r.Url)
				.Select (g => Fetch (g.Key, g.Any (r => r.Stale)))
				.ToArray ();
		}

		/// <summary>
		/// Downloads every registered file of group (null: every group) that is missing or stale.
		/// </summary>
		public Task<Download>[] DownloadAll (string group)
		{
			return DownloadAll (int.MinValue, null, group);
		}

		/// <summary>
		/// The local file for url, downloaded first when it is not there yet.
		/// </summary>
		public Task<Download> Get (string url)
		{
			if (string.IsNullOrEmpty (url))
				return Download.Failed ("No url given");
			if (IsDownloaded (url))
				return Task.FromResult (new Download (url, FileManager.FilePath (UrlUtils.HashForUrl (url)), null));
			return Fetch (url, false);
		}

		public bool IsDownloaded (string url)
		{
			return !string.IsNullOrEmpty (url) && FileManager.Exists (UrlUtils.HashForUrl (url));
		}

		/// <summary>
		/// Deletes the files that no registration refers to.
		/// </summary>
		public void CleanDownloads ()
		{
			var referenced = new HashSet<string> (GetAll<Registration> ().ToList ().Select (r => UrlUtils.HashForUrl (r.Url)));
			foreach (var hash in FileManager.Hashes ())
				if (!referenced.Contains (hash))
					FileManager.Delete (hash);
		}

		private Task<Download> Fetch (string url, bool replace)
		{
			string hash = UrlUtils.HashForUrl (url);
			lock (running) {
				Task<Download> task;
				if (!running.TryGetValue (hash, out task)) {
					task = Task.Run (() => DownloadFile (url, hash, replace));
					running [hash] = task;
					task.ContinueWith (t => { lock (running) running.Remove (hash); });
				}
				return task;
			}
		}

		private async Task<Download> DownloadFile (string url, string hash, bool replace)
		{
			if (replace || !FileManager.Exists (hash)) {
				PlatformHacks.RequestNetworkIndicator ();
				try {
					var bytes = await client.GetByteArrayAsync (url).ConfigureAwait (false);
					FileManager.Save (hash, bytes);
				} finally {
					PlatformHacks.ReleaseNetworkIndicator ();
				}
			}
			foreach (var registration in GetAll<Registration> ().ToList ().Where (r => r.Url == url && r.Stale)) {
				registration.Stale = false;
				UpdateSync (registration);
			}
			return new Download (url, FileManager.FilePath (hash), null);
		}
	}
}
