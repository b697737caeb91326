/*
 * Holds the app configuration received from the backend and stored locally, plus a per-user tally
 * of unsynced updates. Lists, dictionaries and the Account object are kept out of the table and
 * persisted through JSON string properties. Those getters create empty defaults, and their setters
 * treat null as an empty object or list. UpdateUnsyncedCount replaces one user's count, then saves
 * and raises UnsyncedCountChanged only when the total across users changes.
 */
using System;
using System.Collections.Generic;
using BelroNex.Mono.Model;
using Newtonsoft.Json;
using SQLite;

namespace SalesApp
{
	public class Account
	{
		[JsonProperty("languages")]
		public Dictionary<string, string> Languages { get; set; }

		[JsonProperty("personalMailMessage")]
		public bool PersonalMailMessage { get; set; }
	}
	
	public class App : DBObject<AppData>
	{
		[JsonProperty("context")]
		public string Context { get; set; }

		[JsonProperty("name")]
		public string Name { get; set; }

		[JsonProperty("backend")]
		public string Backend { get; set; }

		[JsonProperty("can_add_topics")]
		public bool CanAddTopics { get; set; }

		[JsonProperty("start_with")]
		public string InitialTopic { get; set; }

		[JsonProperty("broadcasts"), Ignore]
		public List<Broadcast> Broadcasts { get; set; }

		[JsonProperty("timestamp")]
		public long Timestamp { get; set; }

		/// <summary>
		/// Copies the server-provided fields onto this stored instance; Name and the authentication
		/// fields are not copied.
		/// </summary>
		public void UpdateWith(App app)
		{
			Context = app.Context;
			Backend = app.Backend;
			CanAddTopics = app.CanAddTopics;
			InitialTopic = app.InitialTopic;
			Broadcasts = app.Broadcasts;
			Timestamp = app.Timestamp;
			Account = app.Account;
		}

		[JsonProperty("auth_mode")]
		public string AuthenticationMode { get; set; }

		[JsonProperty("auth_userid")]
		public string AuthenticationUserId { get; set; }

		[JsonProperty("auth_username")]
		public string AuthenticationUserName { get; set; }

		[JsonProperty("auth_password")]
		public string AuthenticationPassword { get; set; }

		/// <summary>
		/// Exact string comparisons: any other mode, including null, makes both flags false.
		/// </summary>
		public bool UsesFullLogin => AuthenticationMode == "full_login";

		public bool UsesGlobalAuthentication => AuthenticationMode == "global";

		[JsonIgnore]
		public string SerializedBroadcasts
		{
			get
			{
				if (Broadcasts == null)
				{
					Broadcasts = new List<Broadcast>();
				}
				return JsonConvert.SerializeObject(Broadcasts);
			}
			set
			{
				if (value == null)
				{
					value = "[]";
				}
				Broadcasts = JsonConvert.DeserializeObject<List<Broadcast>>(value);
			}
		}
		
		
		[JsonIgnore]
		public string SerializedAccount
		{
			get
			{
				if (Account == null)
				{
					Account = new Account();
				}
				return JsonConvert.SerializeObject(Account);
			}
			set
			{
				if (value == null)
				{
					value = "{}";
				}
				Account = JsonConvert.DeserializeObject<Account>(value);
			}
		}
		
		[Ignore, JsonProperty("account")]
		public Account Account { get; set; }

		
		
		[JsonIgnore]
		public string SerializedUpdateCount
		{
			get
			{
				if (UpdateCount == null)
				{
					UpdateCount = new Dictionary<string, int>();
				}
				return JsonConvert.SerializeObject(UpdateCount);
			}
			set { UpdateCount = JsonConvert.DeserializeObject<Dictionary<string, int>>(value ?? "{}"); }
		}
		
		[Ignore]
		public Dictionary<string, int> UpdateCount { get; set; }

		public event Action UnsyncedCountChanged;

		[Ignore]
		public int UnsyncedUpdateCount
		{
			// Sums every user's count, e.g. {a:2, b:3} gives 5; a null dictionary gives 0.
			get
			{
				if (UpdateCount == null)
				{
					return 0;
				}
				int result = 0;
				foreach (var pair in UpdateCount)
				{
					result += pair.Value;
				}
				return result;
			}
		}

		internal void UpdateUnsyncedCount(User user, int count)
		{
			// The total is captured before the change so the check below detects a net difference.
			var oldCount = UnsyncedUpdateCount;
			if (UpdateCount == null)
			{
				UpdateCount = new Dictionary<string, int>();
			}
			// A zero count removes the user's entry instead of storing 0, so only users with
			// pending updates stay in the dictionary.
			if (count == 0)
			{
				if (UpdateCount.ContainsKey(user.Id))
				{
					UpdateCount.Remove(user.Id);
				}
			}
			else
			{
				if (UpdateCount.ContainsKey(user.Id))
				{
					UpdateCount[user.Id] = count;
				}
				else
				{
					UpdateCount.Add(user.Id, count);
				}
			}
			
			// Example: a user's count going from 2 to 2 leaves the total unchanged, so nothing is
			// saved or signalled.
			if (oldCount != UnsyncedUpdateCount)
			{
				Manager.Update(this);
				UnsyncedCountChanged?.Invoke();
			}
		}
	}
}
