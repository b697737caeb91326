/*
 * Moves pending updates out of a shared database into per-user storage in two steps. RunIfNeeded
 * writes each user's unsubmitted updates from db.db to a migrate-<username>.json file, deletes
 * db.db, and drops the global download registrations. UnpackIfNeeded runs later for each user. It
 * reads that user's file into the user's data, signals the unsynced count change and deletes the
 * file, so the unpack happens once.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BelroNex.Mono;
using Newtonsoft.Json;
using SQLite;

namespace SalesApp.Migrations
{
	public class UserSplitMigration
	{
		public static void RunIfNeeded(AppData appData)
		{
			var dbPath = Path.Combine(appData.DatabaseFolder, "db.db");
			// Without the shared database there is nothing to migrate; because the file is deleted
			// below, later runs stop here.
			if (!File.Exists(dbPath))
			{
				return;
			}
				
			Logger.Debug("UserSplitMigration", "Migrate");

			var connection = new SQLiteConnection(dbPath, appData.DatabaseFlags);
			// CreateTable ensures the tables exist before they are queried.
			connection.CreateTable<Update>();
			connection.CreateTable<UpdateAttachment>();
			var groups = connection.Table<Update>().Where(u => u.NeedsSubmit).GroupBy(u => u.Username);
			foreach (var group in groups)
			{
				var result = new StoredData
				{
					Updates = group.ToList()
				};
				if (result.Updates.Count == 0)
				{
					continue;
				}
				
				var serialized = JsonConvert.SerializeObject(result);
				// Every update in a group shares the username, so the first one names the file.
				var username = result.Updates[0].Username;
				var resultPath = Path.Combine(appData.DatabaseFolder, $"migrate-{username}.json");
				File.WriteAllText(resultPath, serialized);
			}
			connection.Close();
			// The database is deleted only after all per-user files have been written.
			File.Delete(dbPath);

			var downloadsPath = Path.Combine(appData.DatabaseFolder, "downloads.db");
			var downloadsConnection = new SQLiteConnection(downloadsPath, appData.DatabaseFlags);
			downloadsConnection.CreateTable<Registration>();
			var items = downloadsConnection.Table<Registration>().Where(r => r.Group == "global").ToList();
			foreach (var reg in items.ToList())
			{
				downloadsConnection.Delete(reg);
			}
			downloadsConnection.Close();
		}

		private class StoredData
		{
			public List<Update> Updates { get; set; }
		}
		
		
		private class Update
		{
			[PrimaryKey]
			public string Id { get; set; }
			public bool NeedsSubmit { get; set; }
			public string Topic { get; set; }
			public string Kind { get; set; }
			public string Date { get; set; }
			public string Username { get; set; }
			public string Meta { get; set; }
			public int AttachmentCount { get; set; }
		}

		private class Registration
		{
			[PrimaryKey]
			public string Id { get; set; }
			public string Group { get; set; }
		}

		public static void UnpackIfNeeded(UserData userData)
		{
			var path = Path.Combine(userData.DatabaseFolder, $"migrate-{userData.User.Username}.json");
			if (!File.Exists(path))
			{
				return;
			}
			
			Logger.Debug("UserSplitMigration", "Unpack {0}", userData.User.Username);
			var serialized = File.ReadAllText(path);
			var result = JsonConvert.DeserializeObject<StoredData>(serialized);
			foreach (var u in result.Updates)
			{
				// Username is not copied; the update belongs to the user data it is added to.
				userData.Add(new SalesApp.Update
				{
					Id = u.Id,
					NeedsSubmit = u.NeedsSubmit,
					Topic = u.Topic,
					Kind = u.Kind,
					Date = u.Date,
					Meta = u.Meta,
					AttachmentCount = u.AttachmentCount
				}, false);
			}
			userData.SignalUnsyncedCountChanged();
			File.Delete(path);
		}
	}
}
