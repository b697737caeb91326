using System;
using System.Linq;
using System.Collections.Generic;
using Newtonsoft.Json;
using BelroNex.Mono;
using BelroNex.Mono.Model;
using static SalesApp.Backend;

namespace SalesApp {
    /// <summary>
    /// Runs one sync for a user: upload pending changes, fetch the app sync JSON, store it locally,
    /// then run the download phases. One instance tracks one run at a time through IsRunning.
    /// </summary>
    public class UserDataSynchronizer {
		private float syncProgress;
		private Activity syncActivity;
		private float _bgDownloadProgress;
		
		public delegate void ProgressDelegate(float progress);
		
		
		public UserDataSynchronizer(UserData userData) {
			this.UserData = userData;
			this.UpdateUploader = new UpdateUploader(this.UserData);
		}
		
		public event ProgressDelegate BackgroundDownloadProgressUpdated;
		public event ProgressDelegate SyncProgressUpdated;
		public event Action SyncError;
		
		private void SignalSyncError() {
			if(SyncError != null) {
				SyncError();
			}
		}
		
		
		public bool IsRunning { get; private set; }
		public UserData UserData { get; private set; }
		public AppData AppData { get { return UserData.AppData; } }
		private UpdateUploader UpdateUploader { get; set; }
		private AppSync SyncData { get; set; }
		
		public float SyncProgress {
			get { return syncProgress; }
			private set {
				syncProgress = value;
				if(SyncProgressUpdated != null) { SyncProgressUpdated(syncProgress); }
			}
		}
		
		public float BackgroundDownloadProgress {
			get { return _bgDownloadProgress; }
			private set {
				_bgDownloadProgress = value;
				if(BackgroundDownloadProgressUpdated != null) { BackgroundDownloadProgressUpdated(_bgDownloadProgress); }
			}
		}
		
		internal void Start() {
			// The lock only guards the check-and-set of IsRunning, so two callers cannot both
			// start a run. Every other place reads or clears the flag without the lock.
			lock(this) {
				if(IsRunning) { return; }
				
				IsRunning = true;
			}
			PlatformHacks.RequestNetworkIndicator();
			
			this.syncActivity = UserData.ActivityManager.CreateNew("User/Sync");
			
			// The download phase waits for the upload task to finish first, and runs only when the
			// pending changes reached the server, so it does not overwrite them; otherwise the run
			// fails.
			UploadUpdates().ContinueWith(t => {
				if(t.Status == System.Threading.Tasks.TaskStatus.RanToCompletion && t.Result) { DownloadInfo(); }
				else { SignalFailed(); }
			});
		}
		
		public System.Threading.Tasks.Task<bool> UploadUpdates() {
			return UpdateUploader.Run();
		}
		
		public void Stop() {
			// Calling Stop while idle does nothing. Stopping a run fires SyncError and ends it,
			// but any request or download already in flight keeps going.
			if(!IsRunning) { return; }
			
			SignalFailed();
		}
		
		private void MarkEnded() {
			PlatformHacks.ReleaseNetworkIndicator();
			
			IsRunning = false;
			
			if(syncActivity != null) { syncActivity.End(); }
			
			// any time we perform a full sync, if the random number is below 10%, we clean all the dangling ends
			// this avoids the app to get too bloated with files for which we don't have a DB reference anymore
			Random rand = new Random();
			// Next(100) gives a value from 0 to 99, and the test uses <=, so the cleanup runs on
			// 11 of the 100 values, about 11% of ended runs.
			if (rand.Next(100) <= 10)
				UserData.AppData.Downloads.CleanDownloads();
		}
		
		private void SignalFailed() {
			SignalSyncError();
			MarkEnded();
		}
		
		private void DownloadInfo() {
			String url = String.Format("api/apps/{0}/sync", AppData.App.Id);
			
			AppData.Backend.Get(UserData.User, url, RequestOptions.None).ContinueWith(task => {
				// A faulted Get task fails the run as a failed request does.
				if(task.IsFaulted || !task.Result.Success) {
					SignalFailed();
					return;
				}
				
				try {
					ProcessJson(task.Result.ResponseString);
				} catch(Exception e) {
					Console.WriteLine(e);
					SignalFailed();
				}
			});
		}
		
		/// <summary>
		/// Progress markers in this run go 0.1, 0.15, 0.2, 0.3 and 0.4. Downloads take the range
		/// from 0.4 up to 1.
		/// </summary>
		private void ProcessJson(String json) {
			SyncProgress = 0.1F;
			
			SyncData = JsonConvert.DeserializeObject<AppSync>(json, new JsonSerializerSettings {
				Converters = new []{ new ThingConverter() },
			});
			
			// check for any copy-paste mishaps on the server-side
			if(SyncData.User.Id != UserData.User.Id || SyncData.Views == null || SyncData.Views.Count == 0) {
				// this should never happen in real life but user data might be broken due to bugs or cosmic rays or whatever
				Logger.Warning(GetType().Name, "Possibly broken JSON found, aborting!");
				SignalFailed();
				return;
			}
			
			SyncProgress = 0.15F;
			
			// update objects we have in DB
			AppData.UpdateAppConfig(SyncData.App, false);
			UserData.User.UpdateWith(SyncData.User);
			// Views are synced before topics and things. FindChildRelations later reads
			// SyncData.Views, not the stored rows.
			UserData.Sync(SyncData.Views);
			
			StoreTopics();
			SyncProgress = 0.2F;
			// StoreChildRelations comes after this step. The ordering only matters for the writes;
			// the relation lookup itself works on the in-memory SyncData.Things.
			StoreThings();
			SyncProgress = 0.3F;
			StoreChildRelations();
			SyncProgress = 0.4F;
			StartDownloads();
		}
		
		private void StoreTopics() {
			// we are not interested in sending click stats back to the server so we ignore whatever came for this topic in the previous sync
			// that also means we want to overwrite whatever we had here
			UserData.Sync(SyncData.Topics);
			foreach(Topic topic in SyncData.Topics) {
				RegisterAttachments(topic, "Topic");
			}
		}
		
		private void StoreThings() {
			List<Category> categories = new List<Category>();
			List<Document> documents = new List<Document>();
			List<UrlDocument> urldocuments = new List<UrlDocument>();
			List<Product> products = new List<Product>();
			List<DbfactArticle> articles = new List<DbfactArticle>();
			List<DbfactKind> kinds = new List<DbfactKind>();
			List<DbfactGroup> groups = new List<DbfactGroup>();
			List<DbfactRelation> relations = new List<DbfactRelation>();
			List<ImageGallery> imageGalleries = new List<ImageGallery>();
			List<ImageGalleryImage> imageGalleryImages = new List<ImageGalleryImage>();
			
			foreach(Thing thing in SyncData.Things) {
				switch(thing.Kind) {
				// If the object is not of the expected subtype, the "as" cast adds null to the
				// list.
				case "Category": categories.Add(thing as Category); break;
				case "Document": documents.Add(thing as Document); break;
				case "UrlDocument": urldocuments.Add(thing as UrlDocument); break;
				case "ImageGallery": imageGalleries.Add(thing as ImageGallery); break;
				case "ImageGalleryImage": imageGalleryImages.Add(thing as ImageGalleryImage); break;
				case "Product": products.Add(thing as Product); break;
				case "DbfactArticle": articles.Add(thing as DbfactArticle); break;
				case "DbfactKind": kinds.Add(thing as DbfactKind); break;
				case "DbfactGroup": groups.Add(thing as DbfactGroup); break;
				case "DbfactRelation": relations.Add(thing as DbfactRelation); break;
				// Attachments are still registered for this kind, because RegisterAttachments runs
				// after the switch.
				case "Broadcast": break; // quick fix to not store anything for these; we don't want to send these out in the first place anymore
				default: Logger.Warning(GetType().Name, "Unsupported Thing: '{0}'", thing.Kind); break;
				}
				
				// This runs for every kind, including unsupported ones, so their files are still
				// queued for download.
				RegisterAttachments(thing, thing.Kind);
			}
			
			UserData.Sync(categories);
			UserData.Sync(documents);
			UserData.Sync(urldocuments);
			
			UserData.Sync(imageGalleries);
			UserData.Sync(imageGalleryImages);
			
			UserData.Sync(products);
			
			UserData.Sync(articles);
			UserData.Sync(groups);
			UserData.Sync(kinds);
			UserData.Sync(relations);
		}
		
		private void RegisterAttachments(IHasAttachments item, string type) {
			var downloads = AppData.Downloads;
			
			// An item with no attachments, or a null attachment map, registers nothing.
			if(item.JsonAttachments == null || item.JsonAttachments.Count == 0) { return; }
			foreach(var entry in item.JsonAttachments) {
				String role = entry.Key;
				Attachment attachment = entry.Value;
				
				if(!item.FilterAttachment(role, attachment)) { continue; }
				
				downloads.Register(attachment.Url, item.PriorityFor(role, attachment), UserData.User.Id, attachment.Modified, true);
			}
		}
		
		private void FindChildRelations<T>(List<T> items, List<Child> into) where T: IHasChildren<T> {
			Dictionary<String, T> idMap = new Dictionary<String, T>(items.Count);
			foreach(T item in items) {
				// If two items share an Id, Add throws, and that aborts the whole ProcessJson run
				// into SignalFailed.
				idMap.Add(item.Id, item);
			}
			
			foreach(T item in items) {
				if(item.JsonChildren == null || item.JsonChildren.Count == 0) { continue; }
				// Rank is the position among resolved children only. Unknown ids are skipped and
				// do not use up a rank, so for children [a, x, b] with x unknown, a gets 0 and b
				// gets 1.
				int rank = 0;
				foreach(String childId in item.JsonChildren) {
					if(!idMap.ContainsKey(childId)) {
						Logger.Warning(GetType().Name, "Unknown child: '{0}' in '{1}'", childId, item.Id);
						continue;
					}
					
					T child = idMap[childId];
					into.Add(new Child() {
						Id = String.Format("{0}--{1}", item.Id, childId),
						ParentId = item.Id,
						ParentType = item.Kind,
						ChildId = child.Id,
						ChildType = child.Kind,
						Rank = rank++,
					});
				}
			}
		}
		
		private void StoreChildRelations() {
			List<Child> relations = new List<Child>();
			FindChildRelations(SyncData.Things, relations);
			// Things and views are resolved separately, so a child id is only found within its own
			// list.
			FindChildRelations(SyncData.Views, relations);
			UserData.Sync(relations);
		}
		
		private void StartDownloads() {
			// The first pass is the blocking one and drives SyncProgress. Background files follow
			// in StartBackgroundDownloads.
			var downloadTasks = AppData.Downloads.DownloadAll(50, null, null);
			List<System.Threading.Tasks.Task> counters = new List<System.Threading.Tasks.Task>(downloadTasks.Length);
			int completed = 0;
			int total = downloadTasks.Length;
			foreach(var task in downloadTasks) {
				counters.Add(task.ContinueWith(t => {
					// ExecuteSynchronously can still run on different threads, so the count is
					// raised atomically. If downloadTasks is empty, total is 0, no continuation
					// runs, and so there is no division.
					int done = System.Threading.Interlocked.Increment(ref completed);
					// With total 4 and done 2, this gives 0.4 + 0.6*2/4 = 0.7.
					SyncProgress = 0.4F + 0.6F * done / total;
				}, System.Threading.Tasks.TaskContinuationOptions.ExecuteSynchronously));
			}
			System.Threading.Tasks.Task.WaitAll(counters.ToArray());
			
			// synced all things downloaded by this user, mark the topics as synced and save the db
			foreach(Topic topic in UserData.Topics) {
				topic.SyncDone = true;
				topic.Save();
			}
			
			// mark the user as having had the initial sync done
			UserData.User.InitialSyncDone = true;
			UserData.User.Save();
			
			// display success
			syncActivity.End();
			syncActivity = UserData.ActivityManager.CreateNew("User/Download");
			SyncProgress = 1;
			
			// This blocks until all background downloads finish, so MarkEnded and IsRunning=false
			// only happen after that.
			StartBackgroundDownloads();
			MarkEnded();
		}
		
		private void StartBackgroundDownloads() {
			var downloadTasks = AppData.Downloads.DownloadAll((string)null);
			List<System.Threading.Tasks.Task> counters = new List<System.Threading.Tasks.Task>(downloadTasks.Length);
			int completed = 0;
			int total = downloadTasks.Length;
			foreach(var task in downloadTasks) {
				counters.Add(task.ContinueWith(t => {
					int done = System.Threading.Interlocked.Increment(ref completed);
					// With total 5 and done 2, this gives 0.4.
					BackgroundDownloadProgress = (float)done / total;
				}, System.Threading.Tasks.TaskContinuationOptions.ExecuteSynchronously));
			}
			
			System.Threading.Tasks.Task.WaitAll(counters.ToArray());
			BackgroundDownloadProgress = 1;
		}
    }
}
