/*
 * Queues local changes as Update records and uploads them together with their file attachments.
 * CreateNew stores an Update whose Meta is the JSON of a data object, AddAttachment stores bytes
 * per role, and Submit flags the update and its attachments as pending before asking UserData to
 * upload. UpdateUploader posts all pending updates in one request, clears their flags on success,
 * then starts UpdateAttachmentUploader, which sends attachments one at a time in a chain of
 * continuations.
 */
using System;
using BelroNex.Mono.Model;
using SQLite;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BelroNex.Mono;

namespace SalesApp
{
	public class Update : DBObject<UserData>
	{
		public Update () : base ()
		{
		}

		[JsonIgnore]
		public Boolean NeedsSubmit
		{
			get;
			set;
		}

		[JsonProperty("topic")]
		public string Topic
		{
			get;
			set;
		}

		[JsonProperty("kind")]
		public string Kind
		{
			get;
			set;
		}

		[JsonProperty("created_at")]
		public string Date
		{
			get;
			set;
		}

		[JsonIgnore]
		public string Meta
		{
			get;
			set;
		}

		/// <summary>
		/// Parses the stored Meta text so it is posted as nested JSON rather than as a string.
		/// </summary>
		[JsonProperty("meta")]
		public object JsonMeta
		{
			get {
				return JsonConvert.DeserializeObject (Meta);
			}
		}

		[JsonProperty("attachmentCount")]
		public int AttachmentCount
		{
			get;
			set;
		}

		/// <summary>
		/// Queries the attachments whose Update field holds this update's Id.
		/// </summary>
		internal ModelQuery<UpdateAttachment> Attachments
		{
			get {
				return Manager.GetAll<UpdateAttachment> ().Where (a => a.Update == Id);
			}
		}

		/// <summary>
		/// Reuses the attachment with the same role, so a role holds one file; a new one gets the
		/// Id "{update id}-{role}", for example "abc-badge" for update "abc".
		/// </summary>
		public Update AddAttachment(string role, IEnumerable<byte> bytes)
		{
			var attachment = Attachments.Where (a => a.Role == role).FirstOrDefault ();
			if (attachment == null) {
				attachment = new UpdateAttachment {
					Id = string.Format ("{0}-{1}", Id, role),
					Update = Id,
					Role = role
				};
				Manager.Add (attachment);
			}
			attachment.File = bytes;
			return this;
		}

		/// <summary>
		/// Saves the attachment count and flags before the upload starts, so that the upload finds
		/// them pending.
		/// </summary>
		public void Submit()
		{
			NeedsSubmit = true;
			AttachmentCount = Attachments.Count ();
			Save ();
			foreach (var attachment in Attachments) {
				attachment.NeedsSubmit = true;
				Manager.Update (attachment);
			}
			Manager.SignalUnsyncedCountChanged ();
			Manager.UploadUpdates ();
		}

		public void Save()
		{
			Manager.Update (this);
		}

		/// <summary>
		/// The date uses the same round-trip format as DateUtils.ToJSONFormat.
		/// </summary>
		public static Update CreateNew(UserData userData, string kind, Object data)
		{
			var update = new Update {
				Id = Guid.NewGuid ().ToString (),
				Kind = kind,
				NeedsSubmit = false,
				Topic = userData.ActiveTopic == null ? null : userData.ActiveTopic.Id,
				Date = DateTime.Now.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss.FFFFFFFK"),
				Meta = JsonConvert.SerializeObject(data)
			};
			userData.Add (update);
			return update;
		}
	}

	public class UpdateAttachment : DBObject
	{
		public UpdateAttachment () : base ()
		{
		}

		public string Role
		{
			get;
			set;
		}

		public string Update
		{
			get;
			set;
		}

		public Boolean NeedsSubmit
		{
			get;
			set;
		}

		[Ignore]
		public IEnumerable<byte> File
		{
			get {
				return GetBinary ("File");
			}
			set {
				SaveBinary ("File", value);
			}
		}

		public void Save()
		{
			Manager.Update (this);
		}
	}

	class UpdateAttachmentUploader
	{
		public UpdateAttachmentUploader(UserData userData)
		{
			UserData = userData;
		}

		public UserData UserData
		{
			get; private set;
		}

		public void Run()
		{
			UploadAttachment (UserData.UnsyncedUpdateAttachments.ToList (), 0);
		}

		/// <summary>
		/// Each upload starts only after the previous one completes; a failed upload keeps its
		/// attachment pending and the chain still moves on.
		/// </summary>
		void UploadAttachment(List<UpdateAttachment> attachments, int index)
		{
			var appData = UserData.AppData;

			// The pending attachments are listed once at the start, so clearing their flags does
			// not shift the ones still to come; once the index reaches the count the chain stops.
			if (index == attachments.Count ()) {
				return;
			}
			var attachment = attachments [index];
			var url = string.Format("api/updates/{0}/attach", attachment.Update);
			// Posts to the attach endpoint of the owning update, with the role as a form field and
			// the bytes in a part named "file".
			appData.Backend.Upload (UserData.User, url, new Dictionary<string, string> {["role"] = attachment.Role}, "file", attachment.File)
				.ContinueWith (task => {
					if (!task.IsFaulted && task.Result.Success) {
						attachment.NeedsSubmit = false;
						attachment.Save ();
						UserData.SignalUnsyncedCountChanged ();
					} 
					UploadAttachment (attachments, index + 1);
				});
		}
	}

	class UpdateUploader
	{
		bool running = false;

		public UpdateUploader(UserData userData)
		{
			UserData = userData;
		}

		UserData UserData {
			get;
			set;
		}

		TaskCompletionSource<Boolean> TaskCompletion {
			get;
			set;
		}

		UpdateAttachmentUploader AttachmentUploader {
			get;
			set;
		}

		/// <summary>
		/// Attachments are sent after every run, whether or not the update post succeeded.
		/// </summary>
		void Finish(Boolean uploaded_changes)
		{
			UserData.SignalUnsyncedCountChanged ();
			// The task result is false when the post failed or the server rejected it; the updates
			// then stay pending.
			TaskCompletion.SetResult (uploaded_changes);
			running = false;

			AttachmentUploader = new UpdateAttachmentUploader (UserData);
			AttachmentUploader.Run ();
		}

		/// <summary>
		/// Calls made during a run get the same task; the flag is checked and set under the lock,
		/// so only one run posts at a time.
		/// </summary>
		public System.Threading.Tasks.Task<Boolean> Run()
		{
			lock (this) {
				if (running) {
					return TaskCompletion.Task;
				}
				running = true;
				TaskCompletion = new TaskCompletionSource<bool> ();
			}

			var updates = UserData.GetAll<Update> ().Where (u => u.NeedsSubmit == true).ToList ();

			// With nothing pending, the run finishes as successful and still starts the attachment
			// upload.
			if (updates.Count == 0) {
				Finish (true);
			} else {
				DoUpload (updates);
			}

			return TaskCompletion.Task;
		}

		/// <summary>
		/// All pending updates go in one request, so their flags are cleared only together, after a
		/// success.
		/// </summary>
		void DoUpload(List<Update> updates)
		{
			var backend = UserData.AppData.Backend;
			backend.Post (UserData.User, "api/updates", updates).ContinueWith (task => {
				var success = !task.IsFaulted && task.Result.Success;
				if (success) {
					foreach (var update in updates) {
						update.NeedsSubmit = false;
						update.Save ();
						UserData.SignalUnsyncedCountChanged ();
					}
				} 
				Finish (success);
			});
		}
	}
}
