/*
 * Holds the Synced, Added, Updated and Deleted events for one stored type. AbstractDataManager
 * keeps one instance per type and raises the events through the internal On methods, each of which
 * does nothing when no handler is attached.
 */
namespace BelroNex.Mono.Model
{
	public class DBObjectEvents<T>
	{
		public delegate void SyncedDelegate();
		public delegate void AddedDelegate(T obj);
		public delegate void UpdatedDelegate(T obj);
		public delegate void DeletedDelegate(T obj);

		public event SyncedDelegate Synced;
		public event AddedDelegate Added;
		public event UpdatedDelegate Updated;
		public event DeletedDelegate Deleted;

		internal void OnSynced() {
			if (Synced != null)
				Synced ();
		}

		internal void OnAdded(T obj) {
			if (Added != null)
				Added(obj);
		}

		internal void OnUpdated(T obj) {
			if (Updated != null)
				Updated(obj);
		}

		internal void OnDeleted(T obj) {
			if (Deleted != null)
				Deleted(obj);	
		}
	}
}
