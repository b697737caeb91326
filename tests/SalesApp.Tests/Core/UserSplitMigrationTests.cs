/*
 * Writes the old shared database db.db with Update and UpdateAttachment rows of two users. It then
 * checks that AppData.CreateNew removes that file and that each user's pending updates appear in
 * that user's own store at login, once only.
 */
using System.IO;
using System.Linq;
using SQLite;
using Xunit;

namespace SalesApp.Tests.Core
{
	public class UserSplitMigrationTests
	{
		// The shared database of the old app version: one Update table for all users.
		[Table("Update")]
		class OldUpdate
		{
			[PrimaryKey] public string Id { get; set; }
			public bool NeedsSubmit { get; set; }
			public string Topic { get; set; }
			public string Kind { get; set; }
			public string Date { get; set; }
			public string Username { get; set; }
			public string Meta { get; set; }
			public int AttachmentCount { get; set; }
		}

		[Table("UpdateAttachment")]
		class OldAttachment
		{
			[PrimaryKey] public string Id { get; set; }
			public string Role { get; set; }
			public string Update { get; set; }
			public bool NeedsSubmit { get; set; }
		}

		static OldUpdate Old(string id, string username, bool pending)
		{
			// Meta carries the id, so a moved row can be matched to its source. All other columns
			// are the same for every row.
			return new OldUpdate { Id = id, Username = username, NeedsSubmit = pending, Topic = "t1", Kind = "DocumentRequest", Date = "2015-01-02T03:04:05", Meta = "{\"n\":\"" + id + "\"}", AttachmentCount = 1 };
		}

		[Fact]
		public void PendingUpdatesMoveToTheirUsersDatabase()
		{
			string folder = TestHome.Fresh();
			string oldDb = Path.Combine(folder, "db.db");
			using (var db = new SQLiteConnection(oldDb))
			{
				db.CreateTable<OldUpdate>();
				db.CreateTable<OldAttachment>();
				// a2 is not pending, so alice should get only a1 and bob only b1.
				db.InsertAll(new[] { Old("a1", "alice", true), Old("a2", "alice", false), Old("b1", "bob", true) });
				db.Insert(new OldAttachment { Id = "a1-badge", Role = "badge", Update = "a1", NeedsSubmit = true });
			}

			var appData = AppData.CreateNew();
			// The old file is gone right after CreateNew, before either user has logged in.
			Assert.False(File.Exists(oldDb));

			// Users are matched to old rows by Username, since their ids differ from anything in
			// the old table.
			var alice = CoreSession.LogIn(appData, "id-alice", "alice");
			var bob = CoreSession.LogIn(appData, "id-bob", "bob");

			var moved = alice.GetAll<Update>().ToList().Single();
			Assert.Equal("a1", moved.Id);
			Assert.True(moved.NeedsSubmit);
			Assert.Equal("DocumentRequest", moved.Kind);
			Assert.Equal("{\"n\":\"a1\"}", moved.Meta);
			Assert.Equal("b1", bob.GetAll<Update>().ToList().Single().Id);

			// handed over once: logging in again adds nothing
			Assert.Single(CoreSession.LogIn(appData, "id-alice", "alice").GetAll<Update>().ToList());
		}
	}
}
