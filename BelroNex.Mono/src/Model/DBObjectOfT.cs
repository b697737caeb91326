using Newtonsoft.Json;

namespace BelroNex.Mono.Model
{
	/// <summary>
	/// A stored record with a typed view of its data manager.
	/// </summary>
	public abstract class DBObject<TManager> : DBObject where TManager : AbstractDataManager
	{
		protected DBObject () { }

		[JsonIgnore]
		public new TManager Manager { get { return manager as TManager; } }
	}
}
