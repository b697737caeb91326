/*
 * Payload of a sync response read from JSON, holding the user, the app settings and lists of
 * things, views and topics.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SalesApp
{
	public class AppSync
	{
		[JsonProperty("user")]
		public User User { get; set; }

		[JsonProperty("things")]
		public List<Thing> Things { get; set; }
		
		[JsonProperty("views")]
		public List<View> Views { get; set; }
		
		[JsonProperty("topics")]
		public List<Topic> Topics { get; set; }
		
		[JsonProperty("app")]
		public App App { get; set; }
	}
}
