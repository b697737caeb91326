/*
 * SQLite command that gives each DBObject it creates from a row the connection's data manager, so
 * loaded objects can use binary fields.
 */
using SQLite;

namespace BelroNex.Mono.Model
{
	class ManagedSqliteCommand : SQLiteCommand
	{
		private AbstractDataManager dataManager;

		public ManagedSqliteCommand(ManagedSqliteConnection connection) : base(connection) {
			this.dataManager = connection.DataManager;
		}

		protected override void OnInstanceCreated(object obj) {
			var dbObj = obj as DBObject;

			if (dbObj != null)
				dbObj.manager = dataManager;
		}
	}
}
