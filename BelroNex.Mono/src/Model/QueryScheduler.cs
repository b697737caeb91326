using System;
using System.Collections.Generic;
using System.Threading;
using System.Linq;

using SQLite;

namespace BelroNex.Mono.Model
{
	/// <summary>
	/// Queued work runs one query at a time on a background thread, in enqueue order. Table,
	/// CreateTable and GetMapping use the connection on the caller's thread.
	/// </summary>
	class QueryScheduler : IDisposable
	{
		volatile bool dispose_requested = false;
		ManualResetEvent initialized = new ManualResetEvent (false);
		public int Executed {
			get;
			private set;
		}
		
		bool enableDebug = false;

		
		ManagedSqliteConnection connection;
		Queue<Query> queries = new Queue<Query> ();
		AutoResetEvent queue_signal = new AutoResetEvent (false);
		Thread queue_thread = null;
		object transaction_lock = new object ();
		
		public QueryScheduler()
		{
		}

		internal void Initialize (AbstractDataManager dataManager)
		{
			queue_thread = new Thread (ProcessQueue);
			queue_thread.Name = string.Format ("QueryScheduler ({0})", dataManager.DatabaseName);
			queue_thread.IsBackground = true;
			// The worker starts early, but nothing is enqueued until initialized is set.
			queue_thread.Start ();

			// Open the database
			connection = new ManagedSqliteConnection (dataManager.DatabasePath, dataManager.DatabaseFlags, dataManager);
			
			// Parameters
			enableDebug = dataManager.ShouldEnableDebugOutput;
			EnableDbDebug ();

			// Setup the database inside a transaction
			try {
				// SetupTypes runs here on the calling thread. Queued work would wait on
				// initialized, which is only set after the commit.
				connection.BeginTransaction ();
				
				dataManager.SetupTypes ();
				
				connection.Commit ();
			} catch (Exception) {
				connection.Rollback ();
				throw;
			}
			
			initialized.Set ();
		}
		
		#region Internal wrappers around DB methods

		internal TableQuery<T> Table<T> () where T : DBObject, new()
		{
			return new TableQuery<T> (connection);
		}

		internal void CreateTable<T> () where T : DBObject, new ()
		{
			connection.CreateTable<T> ();
		}
		
		#endregion
		
		#region Helper

		/// <summary>
		/// Non-DEBUG builds drop this call, so Trace stays off there.
		/// </summary>
		[System.Diagnostics.Conditional ("DEBUG")]
		void EnableDbDebug ()
		{
			if (enableDebug)
				connection.Trace = true;
		}

		#endregion
		
		#region Query Scheduler		
		delegate object QueryMethod (ManagedSqliteConnection connection);
		
		private Query RunQuery (QueryMethod query, bool blocking = true)
		{
			initialized.WaitOne ();
			
			Query q = new Query (query);
			lock (queries) {
				queries.Enqueue (q);
			}
			queue_signal.Set ();
			if (blocking)
				q.Wait ();
			return q;
		}
		
		public delegate void ExecuteQuery (ManagedSqliteConnection connection);
		public delegate T ExecuteQuery<T> (ManagedSqliteConnection connection);
		
		public void ExecuteNonQuery(ExecuteQuery query, bool blocking = false)
		{
			RunQuery ((connection) => { query(connection); return null; }, blocking);
		}
		
		/// <summary>
		/// This always blocks, and a null result becomes default(T).
		/// </summary>
		public T Execute<T> (ExecuteQuery<T> query)
		{
			Query q = RunQuery ((connection) => query (connection));
			if (q.Result == null)
				return default(T);
			else
				return (T)q.Result;
		}
			
		public void RunInTransaction(Action action)
		{
			initialized.WaitOne ();
			// The lock serializes callers. A nested call on the same thread re-enters it and joins
			// the open transaction.
			lock (transaction_lock) {
				if (connection.IsInTransaction) {
					action.Invoke ();
				} else {
					try {					
						// Begin is awaited, so a nested call sees the open transaction and joins it.
						// The blocking Commit waits for the action's queued work.
						ExecuteNonQuery ((c) => { c.BeginTransaction (); }, true);
						action.Invoke ();
						ExecuteNonQuery ((c) => { c.Commit (); }, true);
					} catch (Exception) {
						ExecuteNonQuery ((c) => { c.Rollback (); }, true);
						throw;
					}
				}
			}
		}
		
		internal TableMapping GetMapping (Type type)
		{
			return connection.GetMapping (type);
		}

		private class Query
		{
			QueryMethod action;
			public object Result { get; private set; }
			Exception error;
			ManualResetEventSlim readyEvent = new ManualResetEventSlim (false);
		
			public Query (QueryMethod action)
			{
				this.action = action;
			}
			
			public void Run (ManagedSqliteConnection connection)
			{
				// Result or error is assigned before the event is set, so Wait sees it.
				try {
					Result = action.Invoke(connection);
				} catch (Exception e) {
					error = e;
				} finally {
					readyEvent.Set ();
				}
			}
			
			public void Wait ()
			{
				readyEvent.Wait ();
				if (error != null)
					System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture (error).Throw ();
			}
		}
		 
		void ProcessQueue ()
		{
			while (!dispose_requested || queries.Count > 0) {
				while (queries.Count > 0)
				{
					Query query;
					lock (queries) {
						query = queries.Dequeue ();
					}
					query.Run (connection);
					Executed++;
				}
				
				// A Set that happens during the drain stays pending, so the loop checks again
				// instead of sleeping. Once disposing, the loop drains what is left and exits.
				if (!dispose_requested)
					queue_signal.WaitOne ();
			}
			
			connection.Dispose ();
		}

		#endregion

		#region IDisposable implementation
		public void Dispose ()
		{
			// The flag is set before the signal so the woken worker runs what is queued and exits.
			// Join then waits for the connection to be disposed.
			dispose_requested = true;
			queue_signal.Set ();
			queue_thread.Join ();
			queue_signal.Close ();
		}
		#endregion
	}
}
