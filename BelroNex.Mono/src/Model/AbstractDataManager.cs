/*
 * Keeps a SQLite database of DBObject subclasses together with a folder of per-object binary files
 * beside it, both named from DatabaseName inside DatabaseFolder. All database work goes through a
 * QueryManager that is created on first use, and subclasses register their tables with
 * RegisterType. Each add, update, merge and delete calls the QueryManager first. It then attaches
 * this manager to the object and, unless silent, raises the matching event from the per-type
 * DBObjectEvents map; deletes also remove the object's binary files. Sync reconciles a table, or a
 * scoped part of it, against a given set of objects inside one transaction.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SQLite;

namespace BelroNex.Mono.Model
{
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly", Justification = "Dispose Can be called safely multiple times")]
	public abstract class AbstractDataManager
	{
		public abstract void SetupTypes();

		public virtual string DatabaseName { get { return "db"; } }

		public virtual string DatabaseFolder { get { return Environment.GetFolderPath(Environment.SpecialFolder.Personal); } }

		/// <summary>
		/// With the default name this is "db.db" in the Personal folder, and BinaryFolder beside it
		/// is "db.blobs".
		/// </summary>
		public string DatabasePath { get { return Path.Combine (DatabaseFolder, string.Format ("{0}.db", DatabaseName)); } }

		public virtual SQLiteOpenFlags DatabaseFlags {
			get { 
				var flags = SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create;

				// On iOS the file cannot be opened while the device is locked, but stays usable if
				// it is already open.
				if (PlatformHacks.IsIOS) 
					flags |= SQLiteOpenFlags.ProtectionCompleteUnlessOpen;

				return flags;
			}
		}

		public virtual bool ShouldEnableDebugOutput { get { return Logger.DebugMode; } }

		private string BinaryFolder { get { return Path.Combine(DatabaseFolder, string.Format("{0}.blobs", DatabaseName)); } }

		/// <summary>
		/// Created and initialized with this manager on first access, so any member that touches
		/// it, including QueriesExecuted and RegisterType, triggers that setup.
		/// </summary>
		private QueryManager QueryManager { 
			get
			{
				if (_queryManager == null) {
					_queryManager = new QueryManager();
					_queryManager.Initialize(this);
				}

				return _queryManager;
			}
		}

		/// <summary>
		/// Maps a type's full name to its single DBObjectEvents instance; access is guarded by
		/// locking the dictionary itself.
		/// </summary>
		private Dictionary<string, object> events = new Dictionary<string, object>();
		private QueryManager _queryManager = null;

		public int QueriesExecuted { get { return QueryManager.Scheduler.Executed; } }

		protected void RegisterType<T>() where T : DBObject, new() {
			QueryManager.RegisterType<T> ();
		}

		/// <summary>
		/// Stops the query manager before deleting the database file and the whole binary folder.
		/// Clearing the field means the next use of QueryManager creates and initializes a fresh
		/// one.
		/// </summary>
		public void Destroy() {
			if (_queryManager != null)
				_queryManager.Stop ();

			_queryManager = null;

			if (File.Exists (DatabasePath)) {
				File.Delete (DatabasePath);
			}

			if (Directory.Exists (BinaryFolder)) {
				Directory.Delete (BinaryFolder, true);
			}
		}

		public DBObjectEvents<T> GetEvents<T>() {
			lock (events)
			{
				object val = null;

				string name = typeof(T).FullName;

				if (!events.TryGetValue(name, out val))
				{
					// A map keyed by the base DBObject name would never reach listeners registered
					// on a subclass, so this case throws instead of creating one.
					if (name.Equals("BelroNex.Mono.Model.DBObject")) {
						throw new Exception ("Generics erased. You will probably get the wrong Event map. Ping Alex for info.");
					}

					events.Add(name, val = new DBObjectEvents<T>());
				}

				return val as DBObjectEvents<T>;
			}
		}

		/// <summary>
		/// The whole reconcile runs in one transaction, and only the single Synced event is raised
		/// afterwards because DoSync makes every change silently.
		/// </summary>
		public void Sync<T>(IEnumerable<T> data, Expression<Func<T, bool>> scope = null) where T : DBObject, new() {
			QueryManager.RunInTransaction (() => {
				DoSync<T>(data, scope);
			});

			GetEvents<T> ().OnSynced ();
		}


		/// <summary>
		/// Loads the existing rows, within scope if one is given, keyed by Id, then walks the new
		/// data. Unknown Ids are queued for insertion; known ones are removed from the map and
		/// merged only if some non-key column differs. Whatever remains in the map had no
		/// counterpart in data and is deleted. Rows outside scope are never loaded, so they are
		/// never deleted.
		/// </summary>
		private void DoSync<T>(IEnumerable<T> data, Expression<Func<T, bool>> scope = null) where T : DBObject, new() {
			var mapping = QueryManager.GetMapping (typeof(T));

			var columns = mapping
				.Columns
				.Where(p => p != mapping.PK)
				.ToArray();
						
			var query = QueryManager.Table<T>();

			if (scope != null)
				query = query.Where(scope);

			var items = query
			.ToDictionary ();

			var toAdd = new List<T>();

			foreach (var newObj in data)
			{
				if (newObj.Id == null)
					throw new Exception("No ID field set for object!");

				if (!items.ContainsKey (newObj.Id)) {
					toAdd.Add(newObj);
					continue;
				}

				var oldObj = items[newObj.Id];

				items.Remove (newObj.Id);

				var hasDifferentColumn = false;

				foreach (var column in columns) {
					var newValue = column.GetValue(newObj);
					var oldValue = column.GetValue(oldObj);

					// A null new value never counts as a change, matching Merge, which leaves null
					// columns untouched. Example: old Name "a" with new Name null gives no merge,
					// while new Name "b" does.
					if (newValue != null && !newValue.Equals(oldValue))
					{
						hasDifferentColumn = true;
						break;
					}
				}

				if (hasDifferentColumn)
					Merge<T> (newObj, true);
			}

			if (toAdd.Count > 0)
				AddAll<T> (toAdd, true);

			foreach (var item in items.Values)
				Delete<T> (item, true);

			// Every object in data gets this manager, including unchanged ones that were never
			// written.
			foreach (var item in data)
				item.manager = this;
		}

		/// <summary>
		/// The Sync variants return whether the QueryManager reported a nonzero count, while the
		/// plain variants discard any result. Both then run the same finishing step.
		/// </summary>
		public int AddAllSync<T>(IEnumerable<T> objs, bool silent = false) where T : DBObject {
			int ret = QueryManager.InsertAllSync<T> (objs);

			FinishAddAll (objs, silent);

			return ret;
		}

		public void AddAll<T>(IEnumerable<T> objs, bool silent = false) where T : DBObject {
			QueryManager.InsertAll<T> (objs);

			FinishAddAll (objs, silent);
		}

		/// <summary>
		/// Attaches the manager to every object before any Added event fires, so handlers already
		/// see a managed object.
		/// </summary>
		private void FinishAddAll<T>(IEnumerable<T> objs, bool silent = false) where T : DBObject {
			foreach (var obj in objs)
				obj.manager = this;

			if (!silent) {
				foreach (var obj in objs)
					GetEvents<T>().OnAdded(obj);
			}
		}


		public bool AddSync<T>(T obj, bool silent = false) where T : DBObject {
			var ret = QueryManager.InsertSync (obj) != 0;

			FinishAdd (obj, silent);

			return ret;
		}

		public void Add<T>(T obj, bool silent = false) where T : DBObject {
			QueryManager.Insert (obj);

			FinishAdd (obj, silent);
		}

		private void FinishAdd<T>(T obj, bool silent = false) where T : DBObject {
			obj.manager = this;

			if (!silent) GetEvents<T> ().OnAdded (obj);
		}

		public bool MergeSync<T>(T obj, bool silent = false) where T : DBObject {
			var ret = QueryManager.MergeSync (obj) != 0;

			FinishUpdate (obj, silent);

			return ret;
		}

		public void Merge<T>(T obj, bool silent = false) where T : DBObject {
			QueryManager.Merge (obj);

			FinishUpdate (obj, silent);
		}

		public bool UpdateSync<T>(T obj, bool silent = false) where T : DBObject {
			var ret = QueryManager.UpdateSync (obj) != 0;

			FinishUpdate (obj, silent);

			return ret;
		}

		public void Update<T>(T obj, bool silent = false) where T : DBObject {
			QueryManager.Update (obj);

			FinishUpdate (obj, silent);
		}

		private void FinishUpdate<T>(T obj, bool silent = false) where T : DBObject {
			obj.manager = this;

			if (!silent) GetEvents<T> ().OnUpdated (obj);
		}

		public bool DeleteSync<T>(T obj, bool silent = false) where T : DBObject {
			var ret = QueryManager.DeleteSync (obj) != 0;

			FinishDelete (obj, silent);

			return ret;
		}

		public void Delete<T>(T obj, bool silent = false) where T : DBObject {
			QueryManager.Delete (obj);

			FinishDelete (obj, silent);
		}

		/// <summary>
		/// Deleted handlers run while the object's binary files still exist. RemoveBinaries then
		/// throws if the object has no Id.
		/// </summary>
		private void FinishDelete<T>(T obj, bool silent = false) where T : DBObject {
			if (!silent) GetEvents<T> ().OnDeleted (obj);

			RemoveBinaries (obj);
		}

		/// <summary>
		/// Reads every matching row into a list before deleting any, so no delete runs while the
		/// query is still being enumerated. Each delete is silent, so no Deleted events fire.
		/// </summary>
		public void DeleteAll<T>(Expression<Func<T, bool>> scope = null) where T : DBObject, new() {
			var query = QueryManager.Table<T>();

			if (scope != null)
				query = query.Where(scope);

			var items = new List<T> ();

			foreach (var item in query)
				items.Add(item);

			foreach (var item in items)
				Delete<T> (item, true);
		}

		/// <summary>
		/// A null result is returned as is; a found object gets this manager attached.
		/// </summary>
		public T Get<T>(string id) where T : DBObject, new() {
			var item = QueryManager.Get<T> (id);

			if (item != null)
				item.manager = this;

			return item;
		}

		public ModelQuery<T> GetAll<T>() where T : DBObject, new() {
			return QueryManager.Table<T>();
		}

		public bool Exists<T>(string pk) where T : DBObject, new() {
			return QueryManager.Exists<T>(pk);
		}

		/*
		 * Binary field support:
		 * 
		 * Used to save binary data that it's not in the database. The data is saved in externally accountable files.
		 * 
		 * All object that want to use Binary fields should use the internal methods of the Dataobject class, which are very easy to use.
		 * 
		 * */
		public string PathForBinary(DBObject obj, string field) {
			// The layout is BinaryFolder/type full name/id--field; for example, type Ns.Item with
			// Id "42" and field "thumb" gives db.blobs/Ns.Item/42--thumb. Unlike
			// EnsureBinaryFolder, this neither creates folders nor rejects a null Id.
			var klass = obj.GetType().FullName;
			var id = obj.Id;

			return Path.Combine(BinaryFolder, klass, string.Format("{0}--{1}", id, field));
		}

		private string EnsureBinaryFolder(DBObject obj, string field) {
			var klass = obj.GetType().FullName;
			var id = obj.Id;

			if (id == null)
				throw new ArgumentException ("Cannot set binary fields without an Id set.");

			var basePath = BinaryFolder;

			if (!Directory.Exists (basePath))
				Directory.CreateDirectory (basePath);

			var classPath = Path.Combine (basePath, klass);

			if (!Directory.Exists (classPath))
				Directory.CreateDirectory (classPath);

			return Path.Combine (classPath, string.Format ("{0}--{1}", id, field));
		}

		/// <summary>
		/// Deletes every file in the type's folder whose path starts with "id--", which covers all
		/// fields and any leftover .downloading file. The separator keeps Id "4" from matching
		/// "42--thumb".
		/// </summary>
		private void RemoveBinaries(DBObject obj) {
			var klass = obj.GetType().FullName;
			var id = obj.Id;

			if (id == null)
				throw new ArgumentException ("Cannot remove binary fields without an Id set.");

			var basePath = BinaryFolder;

			if (!Directory.Exists (basePath))
				return;

			var classPath = Path.Combine (basePath, klass);

			if (!Directory.Exists (classPath))
				return;

			var prefix = Path.Combine(classPath, String.Format("{0}--", id));

			foreach (var fileName in Directory.GetFiles(classPath)) {
				if (fileName.StartsWith(prefix)) {
					File.Delete (fileName);
				}
			}
		}

		internal void SaveBinary (DBObject obj, string field, IEnumerable<byte> bytes) {
			var fpath = EnsureBinaryFolder (obj, field);

			File.WriteAllBytes(fpath, bytes.ToArray());
		}

		/// <summary>
		/// Copies into "path.downloading" first and only then replaces the target, so a copy that
		/// fails part way leaves the previous file in place.
		/// </summary>
		internal void SaveBinary (DBObject obj, string field, Stream stream) {
			if (!stream.CanRead) throw new ArgumentException ("Expecting a readable stream!");

			var fpath = EnsureBinaryFolder (obj, field);

			var dlPath = String.Format ("{0}.downloading", fpath);

			using (var fs = File.Create (dlPath))
				stream.CopyTo (fs);

			File.Delete(fpath);
			File.Move(dlPath, fpath);
		}
			
		internal IEnumerable<byte> GetBinary (DBObject obj, string field) {
			var fpath = PathForBinary (obj, field);

			if (!File.Exists (fpath)) return null;

			return File.ReadAllBytes (fpath);
		}

		/// <summary>
		/// Opens the file for reading and writing, and the caller owns the returned stream and must
		/// dispose it; null means no file exists.
		/// </summary>
		internal Stream GetBinaryStream (DBObject obj, string field) {
			var fpath = PathForBinary (obj, field);

			if (!File.Exists (fpath))
				return null;

			return new FileStream (fpath, FileMode.Open);
		}

		public void RunInTransaction(Action action) {
			QueryManager.RunInTransaction(action);
		}
	}
}
