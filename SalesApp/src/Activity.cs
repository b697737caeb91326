/*
 * Records a timed user activity for a client and topic, stored locally and exchanged as JSON. Time
 * accrues through Ping, which adds the time since the previous ping. End closes the activity once
 * and hands it to the activity manager for removal. Free-form info is kept as a dictionary for
 * JSON and round-trips through SerializedInfo for the database.
 */
using System;
using System.Collections.Generic;
using BelroNex.Mono;
using BelroNex.Mono.Model;
using Newtonsoft.Json;
using SQLite;

namespace SalesApp
{
	public class Activity : DBObject<UserData>
	{
		[JsonProperty("kind")]
		public string Type { get; set; }

		[JsonProperty("client")]
		public string Client { get; set; }

		[JsonProperty("topic")]
		public string Topic { get; set; }

		[JsonIgnore]
		public bool NeedsSubmit { get; set; }

		[JsonProperty("ended"), Indexed]
		public bool Ended { get; set; }

		[JsonProperty("started_at"), JsonConverter(typeof(Newtonsoft.Json.Converters.IsoDateTimeConverter))]
		public DateTime StartedAt { get; set; }

		[JsonProperty("active_milliseconds")]
		public int MilliSeconds { get; set; }

		/// <summary>
		/// Not persisted or serialized; the constructor sets it to now, so the first Ping measures
		/// from creation.
		/// </summary>
		[Ignore, JsonIgnore]
		public DateTime LastPing { get; set; }

		public Activity()
		{
			LastPing = DateTime.Now;
		}

		public void End()
		{
			// Repeated calls return here, so the final ping and the removal happen once.
			if (Ended)
			{
				return;
			}
			Ended = true;
			Ping();
			Manager.ActivityManager.RemoveActive(this);
		}

		internal void Ping()
		{
			// Example: a previous ping 1.5 s ago adds 1500 to MilliSeconds; the int cast drops
			// fractions.
			var span = new TimeSpan(DateTime.Now.Ticks - LastPing.Ticks);
			MilliSeconds += (int) span.TotalMilliseconds;
			LastPing = DateTime.Now;
			NeedsSubmit = true;
			Manager.Update(this);
		}

		[JsonIgnore]
		public string SerializedInfo
		{
			get { return JsonConvert.SerializeObject(Info); }
			set
			{
				if (value == null)
				{
					value = "{}";
				}
				Info = JsonConvert.DeserializeObject<Dictionary<string, string>>(value);
			}
		}

		[JsonProperty("info"), Ignore]
		public Dictionary<string, string> Info { get; set; }

		public Activity AddInfo(string key, string value)
		{
			if (Info == null)
			{
				Info = new Dictionary<string, string>();
			}
			Info.Add(key, value);
			return this;
		}
	}
}
