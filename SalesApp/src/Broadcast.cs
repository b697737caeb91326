/*
 * Broadcast is a Thing holding a subject and message that arrive inside the JSON "meta" object.
 * UnpackMeta copies them into plain properties that SQLite stores.
 */
using Newtonsoft.Json;
using SQLite;

namespace SalesApp
{
	public class Broadcast : Thing
	{
		public string Subject { get; set; }
		public string Message { get; set; }

		[Ignore, JsonProperty("meta")]
		public BroadcastMeta JsonMeta { get; set; }

		/// <summary>
		/// Requires JsonMeta to be non-null.
		/// </summary>
		internal override void UnpackMeta()
		{
			Subject = JsonMeta.Subject;
			Message = JsonMeta.Message;
		}
	}

	public class BroadcastMeta
	{
		[JsonProperty("subject")]
		public string Subject { get; set; }
		[JsonProperty("message")]
		public string Message { get; set; }
	}
}
