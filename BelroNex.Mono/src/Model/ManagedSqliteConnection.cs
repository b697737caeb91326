/*
 * SQLite connection that carries its data manager and passes it to every command through
 * ManagedSqliteCommand. It also adds a Merge that updates only the non-null, non-key columns of a
 * row.
 */
using System.Collections.Generic;
using System.Linq;
using SQLite;

namespace BelroNex.Mono.Model
{
	class ManagedSqliteConnection : SQLiteConnection {
		public AbstractDataManager DataManager { get; private set; }

		public ManagedSqliteConnection(string path, SQLiteOpenFlags flags, AbstractDataManager dataManager) : base(path, flags) {
			DataManager = dataManager;
		}

		protected override SQLiteCommand NewCommand() {
			return new ManagedSqliteCommand (this);
		}

		/// <summary>
		/// Returns the affected row count from Execute; null input gives 0 without touching the
		/// database.
		/// </summary>
		public int Merge(object obj)
		{
			if (obj == null)
			{
				return 0;
			}
			return Merge(obj, obj.GetType());
		}

		public int Merge(object obj, System.Type objType)
		{
			if (obj == null || objType == null)
			{
				return 0;
			}
			TableMapping mapping = this.GetMapping(objType);

			TableMapping.Column pk = mapping.PK;

			if (pk == null)
			{
				throw new System.NotSupportedException("Cannot merge " + mapping.TableName + ": it has no PK");
			}

			IEnumerable<TableMapping.Column> cols = from p in mapping.Columns where p != pk select p;
			var vals = new List<string>();
			var ps = new List<object>();

			foreach (var c in cols) {
				var value = c.GetValue(obj);

				if (value != null) {
					vals.Add(c.Name);
					ps.Add(value);
				}
			}

			// With every non-key column null there is nothing to set.
			if (vals.Count == 0)
				return 0;

			// Example: Name "x" and Note null give update "T" set "Name" = ? where Id = ? with
			// parameters "x" and then the key value. The key goes last to match the final
			// placeholder.
			var updatedPs = new List<object>(ps);
			updatedPs.Add(pk.GetValue(obj));
			var q = string.Format("update \"{0}\" set {1} where {2} = ? ",
				mapping.TableName, string.Join(",", (from k in vals select "\"" + k + "\" = ? ").ToArray()), pk.Name);

			return Execute(q, updatedPs.ToArray());
		}
	}
}
