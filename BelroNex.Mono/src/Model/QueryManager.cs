/*
 * Wraps each SQLite-net operation in a lambda handed to the scheduler, so the work runs against
 * one shared connection on its worker thread. Initialize must run before any command. Stop, or the
 * finalizer, disposes the scheduler, which drains queued work and closes the connection.
 */
using System;
using System.Collections.Generic;

using System.Linq;

using SQLite;



namespace BelroNex.Mono.Model
{
	/// <summary>
	/// Front end over QueryScheduler: each command runs on the scheduler's single worker thread.
	/// "Sync" variants block until it has run and return the SQLite-net result; plain variants
	/// wait for it as well but return nothing.
	/// </summary>
	public class QueryManager
	{
		/// <summary>
		/// Null before Initialize and after Stop; every command dereferences it.
		/// </summary>
		QueryScheduler scheduler;
		internal QueryScheduler Scheduler {
			get { return scheduler; }
		}
	
		public QueryManager ()
		{
		}
			
		~QueryManager ()
		{
			Stop ();
		}
		
		internal void Initialize (AbstractDataManager dataManager)
		{
			scheduler = new QueryScheduler ();
			scheduler.Initialize (dataManager);
		}
		
		
		internal void Stop ()
		{
			if (scheduler != null)
				scheduler.Dispose ();
			scheduler = null;
		}
		
		internal void RegisterType<T> () where T : DBObject, new()
		{
			// Runs on the calling thread, straight against the connection and not through the
			// queue; during setup a queued command would block, because queued work waits until
			// Initialize completes.
			scheduler.CreateTable<T> ();
		}
		
		#region Database Commands
		
		public ModelQuery<T> Table<T> () where T : DBObject, new()
		{			
			return new ModelQuery<T> (this, scheduler.Table<T> ());
		}
		
		public int InsertAllSync<T> (IEnumerable<T> objects)
		{
			return scheduler.Execute<int> ((connection) => {
				return connection.InsertAll (objects);
			});
		}
		
		public void InsertAll<T> (IEnumerable<T> objects)
		{
			// Passing true makes the caller wait, and an exception from the connection is rethrown
			// on the caller's thread.
			scheduler.ExecuteNonQuery ((connection) => {
				connection.InsertAll (objects);
			}, true);
		}
		
		public int InsertSync (object obj)
		{
			return scheduler.Execute<int> ((connection) => {	
				return connection.Insert (obj);
			});
		}
			
		public void Insert (object obj)
		{
			scheduler.ExecuteNonQuery ((connection) => {	
				connection.Insert (obj);
			}, true);
		}
		
		public int MergeSync (object obj)
		{
			return scheduler.Execute<int> ((connection) => {	
				return connection.Merge (obj);
			});
		}
			
		public void Merge (object obj)
		{
			scheduler.ExecuteNonQuery ((connection) => {	
				connection.Merge (obj);
			}, true);
		}
		
		public int UpdateSync (object obj)
		{
			return scheduler.Execute<int> ((connection) => {
				return connection.Update (obj);
			});
		}

		public void Update (object obj)
		{
			scheduler.ExecuteNonQuery ((connection) => {
				connection.Update (obj);
			}, true);
		}

		public int DeleteSync (object obj)
		{
			return scheduler.Execute<int> ((connection) => {
				return connection.Delete (obj);
			});
		}

		public void Delete (object obj)
		{
			scheduler.ExecuteNonQuery ((connection) => {
				connection.Delete (obj);
			}, true);
		}
		
		public T Get<T> (string pk) where T : new()
		{		
			// SQLite-net's Get throws InvalidOperationException when no row matches, and that
			// becomes default(T), null for class types.
			return scheduler.Execute<T> ((connection) => {
				try {
					return connection.Get<T> (pk);
				} catch (InvalidOperationException)	{
					return default(T);
				}
			});
		}
		
		public bool Exists<T>(string pk) where T : DBObject, new ()
		{
			return scheduler.Execute<bool> ((connection) => {
				var mapping = connection.GetMapping(typeof(T));
				// For a table Item keyed by Id this gives select Id from "Item" where "Id" = ?
				// LIMIT 1, with pk bound as a parameter, so the count is 0 or 1.
				var query = String.Format("select {1} from \"{0}\" where \"{1}\" = ? LIMIT 1", mapping.TableName, mapping.PK.Name);
				return connection.Query<T>(query, pk).Count() == 1; 
			});
		}
		
		#endregion
		
		public void RunInTransaction (Action action)
		{
			// The action runs on the calling thread; a call made while a transaction is open just
			// runs the action inside it.
			scheduler.RunInTransaction (action);
		}

		internal TableMapping GetMapping (Type type)
		{
			return scheduler.GetMapping (type);
		}
	}
}
