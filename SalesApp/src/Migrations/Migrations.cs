/*
 * Brings an SQLite database file up to the current schema by running an ordered list of migration
 * classes. Run reads a stored version number from a key/value meta table and performs every
 * migration whose index is at or above it, saving the new version after each one. A missing
 * database file, or a version that cannot be read, counts as fully migrated, so nothing runs. Each
 * migration opens its own connection and runs its body inside a transaction, rolling back and
 * logging on an exception. The concrete migrations declare private row classes that map only the
 * columns they read or change.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using BelroNex.Mono;
using SQLite;

namespace SalesApp.Migrations {
	internal class MigrationManager {
		private const string LOG_NAME = "MigrationManager";
		private const string VERSION_KEY = "version";
		
		private class DatabaseMeta {
			[PrimaryKey]
			public string Key { get; set; }
			
			public string Value { get; set; }
		}
		
		private UserData manager;
		
		/// <summary>
		/// The position in this list is the version: a database at version N has had the first N
		/// entries applied, so new migrations are appended at the end.
		/// </summary>
		private List<Type> migrations;
		
		private MigrationManager(UserData manager) {
			this.manager = manager;
			
			migrations = new List<Type>();
			
			migrations.Add(typeof(Migration001));
			migrations.Add(typeof(Migration002));
			migrations.Add(typeof(Migration003));
			migrations.Add(typeof(Migration004));
		}
		
		public static void Run(UserData manager) {
			Logger.Debug(LOG_NAME, "Checking for migrations.");
			
			MigrationManager migrationManager = new MigrationManager(manager);
			migrationManager.Execute();
		}
		
		private void Execute() {
			int databaseVersion = DetectDatabaseVersion();
			Logger.Debug(LOG_NAME, "Found database version: {0}", databaseVersion);
			
			int executed = 0;
			// Example: with a stored version of 2 and four entries, Migration003 and then
			// Migration004 run, and the loop ends at 4.
			while(databaseVersion < migrations.Count) {
				Logger.Debug(LOG_NAME, "Executing migration: {0}", migrations[databaseVersion].FullName);
				var migration = (Migration)Activator.CreateInstance(migrations[databaseVersion]);
				migration.Perform(manager.DatabasePath, manager.DatabaseFlags);
				
				databaseVersion++;
				executed++;
				
				// Storing the version after each step lets a run that stops partway continue from
				// the next migration instead of repeating earlier ones.
				StoreDatabaseVersion(databaseVersion);
			}
			
			Logger.Debug(LOG_NAME, "Executed migrations: {0} (up to {1})", executed, databaseVersion);
		}
		
		
		private int DetectDatabaseVersion() {
			if(!File.Exists(manager.DatabasePath)) {
				// if we don't have a database, create it and mark all migrations as executed!
				StoreDatabaseVersion(migrations.Count);
				return migrations.Count;
			}
			
			int version = 0;
			try {
				// The using declaration also closes the connection when a read below throws.
				using var db = new SQLiteConnection(manager.DatabasePath, manager.DatabaseFlags);
				// Creating the meta table first lets the query below run on a database that
				// predates it; with no version row the version stays 0, so every migration runs.
				db.CreateTable<DatabaseMeta>();
				var metas = from m in db.Table<DatabaseMeta>() where m.Key == VERSION_KEY select m;
				var meta = metas.FirstOrDefault();
				if(meta != null) {
					// A non-numeric stored value makes int.Parse throw, and the catch below then
					// treats the database as fully migrated.
					version = int.Parse(meta.Value);
				}
				db.Close();
			} catch(Exception) {
				Logger.Warning(LOG_NAME, "Could not get meta version, assuming migrated!");
				version = migrations.Count;
			}
			
			return version;
		}
		
		/// <summary>
		/// Keeps a single row under the version key: it is inserted the first time and updated
		/// after that.
		/// </summary>
		private void StoreDatabaseVersion(int version) {
			var db = new SQLiteConnection(manager.DatabasePath, manager.DatabaseFlags);
			db.CreateTable<DatabaseMeta>();
			db.Trace = Logger.DebugMode;
			var meta = db.Table<DatabaseMeta>().Where(m => m.Key == VERSION_KEY).FirstOrDefault();
			if(meta == null) {
				meta = new DatabaseMeta {
					Key = VERSION_KEY,
					Value = version.ToString(),
				};
				db.Insert(meta);
			} else {
				meta.Value = version.ToString();
				db.Update(meta);
			}
			db.Close();
		}
	}
	
	abstract class Migration {
		private const string LOG_NAME = "Migration";
		
		protected Migration() {}
		
		protected abstract void Perform(SQLiteConnection db);
		
		/// <summary>
		/// Opens a connection of its own for each migration, so the abstract overload only has to
		/// issue statements on the connection it is given.
		/// </summary>
		public void Perform(String path, SQLiteOpenFlags flags) {
			var db = new SQLiteConnection(path, flags);
			db.Trace = Logger.DebugMode;
			
			db.BeginTransaction();
			try {
				Perform(db);
				db.Commit();
			} catch(Exception e) {
				db.Rollback();
				Logger.Warning(LOG_NAME, "Migration failed: {0}, {1}: {2}", GetType().FullName, e.Message, e.StackTrace);
			}
			
			try {
				db.Close();
			} catch(NullReferenceException) {
				Logger.Warning(LOG_NAME, "Exception on Close, is the Perform body empty?");
			}
		}
	}
	
	
	class Migration001: Migration {
		class DocumentRequest {
			[PrimaryKey]
			public string Id { get; set; }
			public bool Consent { get; set; }
			public string Name { get; set; }
			public string Email { get; set; }
			public string Organization { get; set; }
			public string Address { get; set; }
			public string Notes { get; set; }
			
			public string Language { get; set; }
			
			public string SerializedDocuments { get; set; }
			public string SerializedMeta { get; set; }
		}
		
		public Migration001(): base() {}
		
		/// <summary>
		/// CreateTable maps the legacy columns together with SerializedMeta. Each row's contact
		/// fields, consent flag as "1" or "0", and serialized documents are then packed into one
		/// JSON object stored in SerializedMeta.
		/// </summary>
		protected override void Perform(SQLiteConnection db) {
			db.CreateTable<DocumentRequest>();
			
			foreach(var old in db.Table<DocumentRequest>()) {
				var meta = new Dictionary<string, string>();
				
				meta.Add("email", old.Email);
				meta.Add("name", old.Name);
				meta.Add("organization", old.Organization);
				meta.Add("address", old.Address);
				meta.Add("notes", old.Notes);
				meta.Add("consent", old.Consent ? "1" : "0");
				meta.Add("documents", old.SerializedDocuments);
				
				old.SerializedMeta = Newtonsoft.Json.JsonConvert.SerializeObject(meta);
				db.Update(old);
			}
		}
	}
	
	class Migration002: Migration {
		class Topic {
			[PrimaryKey]
			public string Id { get; set; }
			public bool InitialSyncDone { get; set; }
		}
		
		public Migration002(): base() {}
		
		protected override void Perform(SQLiteConnection db) {
			db.CreateTable<Topic>();
			
			foreach(var old in db.Table<Topic>()) {
				// Clearing the flag on every topic makes each one count as not yet initially
				// synced.
				old.InitialSyncDone = false;
				db.Update(old);
			}
		}
	}
	
	class Migration003: Migration {
		class AuthInfo {
			[PrimaryKey]
			public string Id { get; set; }
		}
		
		public Migration003(): base() {}
		
		protected override void Perform(SQLiteConnection db) {
			db.DropTable<AuthInfo>();
		}
	}
	
	class Migration004: Migration {
		
		class Topic {
			[PrimaryKey]
			public string Id { get; set; }
			
			public bool InitialSyncDone { get; set; }
		}
		
		class Attachment {
			[PrimaryKey]
			public string Id { get; set; }
			public string Topic { get; set; }
			public string Type { get; set; }
			public string ObjectId { get; set; }
			public string Role { get; set; }
			public string Url { get; set; }
		}
		
		public Migration004(): base() {}
		
		/// <summary>
		/// Moves attachment files from the old per-type blob folders into the download repository's
		/// hash-keyed store. It then drops the Attachment table and clears the sync flag on every
		/// topic.
		/// </summary>
		protected override void Perform(SQLiteConnection db) {
			db.CreateTable<Attachment>();
			
			var downloadRepository = new BelroNex.DownloadRepository.DownloadRepository("downloads", null);
			
			var fileManager = downloadRepository.FileManager;
			
			string libPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			
			foreach(var att in db.Table<Attachment>()) {
				string hash = BelroNex.DownloadRepository.UrlUtils.HashForUrl(att.Url);
				
				string oldDirName = string.Format("SalesApp.{0}", att.Type);
				// Example: a Product attachment with Topic "t1", ObjectId "p7" and Role "image"
				// maps to libPath/db.blobs/SalesApp.Product/t1--p7--Image.
				string oldPath = System.IO.Path.Combine(libPath, "db.blobs", oldDirName, string.Format("{0}--{1}", GetId(att), GetField(att)));
				
				// An attachment whose old file is missing is skipped, so it is neither moved nor
				// deleted.
				if(!File.Exists(oldPath)) {
					continue;
				}
				
				// When the store already holds a file for this URL hash, the old copy is deleted
				// instead of being moved over it.
				if(!fileManager.Exists(hash)) {
					fileManager.EnsurePath(hash);
					File.Move(oldPath, fileManager.FilePath(hash));
				} else {
					File.Delete(oldPath);
				}
			}
			
			db.DropTable<Attachment>();
			
			db.CreateTable<Topic>();
			
			foreach(var old in db.Table<Topic>()) {
				old.InitialSyncDone = false;
				db.Update(old);
			}
		}
		
		/// <summary>
		/// Topic attachments are named by the object id alone, while other types put the topic id
		/// in front, as "topic--object".
		/// </summary>
		private string GetId(Attachment attachment) {
			if(attachment.Type == "Topic") {
				return attachment.ObjectId;
				
			} else {
				return string.Format("{0}--{1}", attachment.Topic, attachment.ObjectId);
			}
		}
		
		/// <summary>
		/// Maps each known type and role pair to the field name used in old file names. Any other
		/// pair is logged and gives "Unknown", so the path built from it ends in "--Unknown".
		/// </summary>
		private string GetField(Attachment attachment) {
			if(attachment.Type == "Topic") {
				if(attachment.Role == "ProductCatalogue-background") {
					return "ProductCatalogueBackground";
				} else if(attachment.Role == "ProductCatalogue-header_logo") {
					return "ProductCatalogueHeaderLogo";
				}
				
			} else if(attachment.Type == "Product") {
				if(attachment.Role == "image") {
					return "Image";
				} else if(attachment.Role == "thumbnail") {
					return "Thumbnail";
				}
				
			} else if(attachment.Type == "Document") {
				if(attachment.Role == "file") {
					return "File";
				} else if(attachment.Role == "thumbnail") {
					return "Thumbnail";
				}
				
			} else if(attachment.Type == "ImageGalleryImage") {
				if(attachment.Role == "file") {
					return "File";
				} else if(attachment.Role == "thumbnail") {
					return "Thumbnail";
				}
				
			}
			
			Logger.Warning("Migration004", "Unknown type / role: {0} / {1}", attachment.Type, attachment.Role);
			
			return "Unknown";
		}
	}
	
}
