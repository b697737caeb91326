/*
 * Exercises the store behind a logged-in user. It covers Sync merging within a filter, index
 * access that crosses pages of an ordered query, rank order of Child links, writes queued while
 * their object changes, and a failing query. A separate GateStore, whose records can hold the
 * query thread, covers nested transactions. The last test covers download registrations that share
 * a URL. Each test starts from TestHome.Fresh.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BelroNex.Mono.Model;
using Xunit;

namespace SalesApp.Tests.Core
{
	public class StoreTests
	{
		/// <summary>
		/// The id is "parent--child", so the same pair always maps to the same row. This lets Sync
		/// match existing rows and lets a second insert collide on the primary key.
		/// </summary>
		static Child Link(string parent, string child, int rank, string childType = "Document")
		{
			return new Child { Id = parent + "--" + child, ParentId = parent, ChildId = child, ChildType = childType, Rank = rank };
		}

		[Fact]
		public void SyncInsertsMergesAndDeletesWithinScope()
		{
			TestHome.Fresh();
			var userData = CoreSession.LogIn(AppData.CreateNew(), "u1");
			userData.AddAllSync(new[] { Link("p", "a", 1), Link("p", "b", 2), Link("q", "x", 3) });

			// The scope is ParentId "p". Within it p--a is updated to rank 5, p--c is inserted,
			// and p--b is deleted because it is missing from the new set. q--x lies outside the
			// scope and keeps rank 3.
			userData.Sync(new[] { Link("p", "a", 5), Link("p", "c", 6) }, c => c.ParentId == "p");

			var rows = userData.GetAll<Child>().ToList().ToDictionary(c => c.Id);
			Assert.Equal(new[] { "p--a", "p--c", "q--x" }, rows.Keys.OrderBy(k => k));
			Assert.Equal(5, rows["p--a"].Rank);
			Assert.Equal(3, rows["q--x"].Rank);
		}

		[Fact]
		public void QueryByIndexWalksAcrossPages()
		{
			TestHome.Fresh();
			var userData = CoreSession.LogIn(AppData.CreateNew(), "u1");
			const int rows = 90;
			userData.AddAllSync(Enumerable.Range(0, rows).Select(i => Link("p", "c" + i, i)).ToList());

			var query = userData.GetAll<Child>().OrderBy(c => c.Rank);
			// Ninety rows must span more than three pages, so the loop below crosses several page
			// boundaries.
			Assert.True(rows > query.PageSize * 3);
			for (int i = 0; i < rows; i++)
				Assert.Equal(i, query[i].Rank);
			Assert.Equal(7, query[7].Rank);
			// An index past the last row yields null rather than throwing.
			Assert.Null(query[rows]);
		}

		[Fact]
		public void QueryByIndexStepsBackFromThePartialLastPage()
		{
			TestHome.Fresh();
			var userData = CoreSession.LogIn(AppData.CreateNew(), "u1");
			const int rows = 90;
			userData.AddAllSync(Enumerable.Range(0, rows).Select(i => Link("p", "c" + i, i)).ToList());

			// scrolled down to the last, partial page (pages 1 to 3 cached), then back up to page 0
			var query = userData.GetAll<Child>().OrderBy(c => c.Rank);
			// A nonzero remainder means the last page holds fewer rows than PageSize.
			Assert.NotEqual(0, rows % query.PageSize);
			for (int i = 0; i < rows; i++)
				Assert.Equal(i, query[i].Rank);
			Assert.Equal(24, query[24].Rank);
			// Page 2 is read once more after the jump back to page 0, and each row must still
			// match its index.
			for (int i = 2 * query.PageSize; i < 3 * query.PageSize; i++)
				Assert.Equal(i, query[i].Rank);
		}

		[Fact]
		public void ChildrenComeInRankOrder()
		{
			TestHome.Fresh();
			var userData = CoreSession.LogIn(AppData.CreateNew(), "u1");
			userData.AddAllSync(new[] { "d1", "d2", "d3" }.Select(id => new Document { Id = id, Name = id }).ToList());
			userData.AddSync(new Product { Id = "p", Name = "P" });
			// Under "p", d3 has rank 0, d1 rank 1 and d2 rank 2. The gallery link has another
			// ChildType and the "other" link has another parent, so Children<Document> must give
			// d3, d1, d2.
			userData.AddAllSync(new[] {
				Link("p", "d2", 2), Link("p", "g", 0, "ImageGallery"), Link("p", "d3", 0), Link("other", "d1", 0), Link("p", "d1", 1),
			});

			var children = userData.Get<Product>("p").Children<Document>();
			Assert.Equal(new[] { "d3", "d1", "d2" }, children.Select(d => d.Id));
		}

		[Fact]
		public void QueuedWritesReadTheObjectAsAdded()
		{
			TestHome.Fresh();
			var userData = CoreSession.LogIn(AppData.CreateNew(), "u1");
			// as the ActiveTopic setter does: create (queues the insert), then fill Info at once;
			// the blocking Exists leaves the worker idle, so it runs each insert straight away
			for (int i = 0; i < 1000 && !userData.Exists<Activity>("idle"); i++)
			{
				var activity = userData.ActivityManager.CreateNew("Probe");
				// Three hundred AddInfo calls change the activity right after CreateNew has queued
				// its insert.
				for (int k = 0; k < 300; k++)
					activity.AddInfo("k" + k, "v");
			}
			// All 1000 activities must be stored.
			Assert.Equal(1000, userData.GetAll<Activity>().Where(a => a.Type == "Probe").Count());
		}

		[Fact]
		public void AFailingQueryReachesTheCallerAndTheStoreGoesOn()
		{
			TestHome.Fresh();
			var userData = CoreSession.LogIn(AppData.CreateNew(), "u1");
			userData.AddSync(Link("p", "a", 1));

			// the same id again breaks the primary key on the query thread
			var insert = Task.Run(() => Assert.Throws<SQLite.SQLiteException>(() => userData.AddSync(Link("p", "a", 2))));
			// The wait is bounded, so a query thread that never answers fails the test instead of
			// hanging it.
			Assert.True(insert.Wait(TimeSpan.FromSeconds(30)), "the failing insert did not return");
			// The store must accept inserts after the failure. Ranks 1 and 3 show that the
			// duplicate with rank 2 was not stored and the first row was not changed.
			Assert.True(userData.AddSync(Link("p", "b", 3)));
			Assert.Equal(new[] { 1, 3 }, userData.GetAll<Child>().OrderBy(c => c.Rank).ToList().Select(c => c.Rank));
		}

		/// <summary>A store of its own whose records hold the query thread while a gate is shut.</summary>
		class GateStore : AbstractDataManager
		{
			public override string DatabaseName { get { return "gate"; } }
			public override void SetupTypes() { RegisterType<Gated>(); }
		}

		public class Gated : DBObject
		{
			/// <summary>
			/// Both events are static, so every Gated instance and every test shares them. Reading
			/// is set when the Name getter is entered, and Open blocks the getter while it is
			/// reset.
			/// </summary>
			public static readonly ManualResetEventSlim Reading = new ManualResetEventSlim(false), Open = new ManualResetEventSlim(true);
			string name;
			/// <summary>
			/// The store reads Name while inserting, so a shut gate holds that insert on the query
			/// thread.
			/// </summary>
			public string Name { get { Reading.Set(); Open.Wait(); return name; } set { name = value; } }
		}

		[Fact]
		public void ANestedTransactionJoinsTheOpenOne()
		{
			TestHome.Fresh();
			var store = new GateStore();
			store.AddSync(new Gated { Id = "first" });
			// the query thread is busy with another insert when the transaction starts
			Gated.Open.Reset();
			Gated.Reading.Reset();
			var busy = Task.Run(() => store.AddSync(new Gated { Id = "busy" }));
			// Returns once the busy insert has reached the getter, so the query thread is
			// occupied.
			Assert.True(Gated.Reading.Wait(TimeSpan.FromSeconds(30)));
			// The gate opens 300 ms later, after the transaction below has started while the busy
			// insert still holds the thread.
			Task.Delay(300).ContinueWith(_ => Gated.Open.Set());

			// The inner RunInTransaction runs inside the outer one. The throw at the end must undo
			// both "a" and "b", while the busy insert outside the transaction stays.
			var run = Task.Run(() => Assert.Throws<InvalidOperationException>(() => store.RunInTransaction(() => {
				store.RunInTransaction(() => store.AddSync(new Gated { Id = "a" }));
				store.AddSync(new Gated { Id = "b" });
				throw new InvalidOperationException("undo");
			})));
			try {
				Assert.True(run.Wait(TimeSpan.FromSeconds(30)), "the transaction did not return");
				Assert.True(busy.Wait(TimeSpan.FromSeconds(30)));
				Assert.False(store.Exists<Gated>("a"));
				Assert.False(store.Exists<Gated>("b"));
				Assert.True(store.Exists<Gated>("busy"));
			} finally {
				// Open is static, so it is set again even when an assertion fails, or later
				// readers of Gated would block. Destroy removes the gate store.
				Gated.Open.Set();
				store.Destroy();
			}
		}

		[Fact]
		public void AUrlWantedByTwoThingsKeepsTheHigherPriority()
		{
			TestHome.Fresh();
			var downloads = new BelroNex.DownloadRepository.DownloadRepository("downloads");
			// The thumbnail is registered at 75 and then at 25. DownloadAll(50, …) returns one
			// entry, so the thumbnail keeps 75 and the brochure at 0 falls below 50. Without a
			// filter the two distinct URLs give two entries.
			downloads.Register("http://127.0.0.1:1/thumb.png", 75, "u1", "1", true);
			downloads.Register("http://127.0.0.1:1/thumb.png", 25, "u1", "1", true);
			downloads.Register("http://127.0.0.1:1/brochure.pdf", 0, "u1", "1", true);
			Assert.Single(downloads.DownloadAll(50, null, null));
			Assert.Equal(2, downloads.DownloadAll((string)null).Length);
		}
	}
}
