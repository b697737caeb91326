/*
 * Base class for stored objects: Id is both the SQLite primary key and the JSON "id", and manager
 * is the data manager that last saved or loaded the object. The protected binary helpers forward
 * to that manager. They lock the instance so calls on one object run one at a time, and they throw
 * until the object has passed through a manager.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SQLite;
using Newtonsoft.Json;

namespace BelroNex.Mono.Model
{
	public abstract class DBObject
	{
		/// <summary>
		/// Set by the data manager's add, update, merge and get paths, and by ManagedSqliteCommand
		/// when rows are loaded; it is null until then.
		/// </summary>
		internal AbstractDataManager manager;

		[JsonIgnore]
		public AbstractDataManager Manager
		{
			get { return manager; }
		}

		[PrimaryKey]
		[Preserve]
		[JsonProperty("id")]
		public string Id { get; set; }

		protected DBObject() { }

		protected void SaveBinary(string field, IEnumerable<byte> bytes) {
			lock (this) {
				if (Manager == null) throw new ApplicationException ("Objects need to be saved in the dataManager before binary fields can be used.");
				Manager.SaveBinary (this, field, bytes);
			}
		}

		protected void SaveBinary(string field, Stream stream) {
			lock (this) {
				if (Manager == null) throw new ApplicationException ("Objects need to be saved in the dataManager before binary fields can be used.");
				Manager.SaveBinary (this, field, stream);
			}
		}

		protected IEnumerable<byte> GetBinary(string field) {
			lock (this) {
				if (Manager == null) throw new ApplicationException ("Objects need to be saved in the dataManager before binary fields can be used.");
				return Manager.GetBinary (this, field);
			}
		}

		protected Stream GetBinaryStream(string field) {
			lock (this) {
				if (Manager == null) throw new ApplicationException ("Objects need to be saved in the dataManager before binary fields can be used.");
				return Manager.GetBinaryStream (this, field);
			}
		}

		protected string PathForBinary(string field) {
			lock (this) {
				if (Manager == null) throw new ApplicationException ("Objects need to be saved in the dataManager before binary fields can be used.");
				return Manager.PathForBinary (this, field);
			}
		}
	}
}
