/*
 * Holds the signed-in user's account data, stored in the app database and exchanged as JSON, with
 * preferences persisted through a JSON string column. UpdateWith copies server fields and saves.
 * SavePreferences saves locally and then submits a UserPreferences update through the active
 * user's data. DiscoveryStatus carries the server's answer on whether a login exists and how it
 * may proceed.
 */
using System;
using System.Collections.Generic;
using BelroNex.Mono.Model;
using Newtonsoft.Json;
using SQLite;

namespace SalesApp
{
	public class User : DBObject<AppData>
	{
		public User()
		{
			Preferences = new UserPreferences();
		}

		[JsonIgnore]
		public string Backend { get; set; }

		/// <summary>
		/// The username travels under the JSON key "email".
		/// </summary>
		[JsonProperty("email")]
		public string Username { get; set; }

		[JsonProperty("password")]
		public string Password { get; set; }

		[JsonProperty("first_name")]
		public string FirstName { get; set; }

		[JsonProperty("last_name")]
		public string LastName { get; set; }

		[JsonProperty("quatenex_id")]
		public string QuatenexId { get; set; }

		[JsonIgnore]
		public bool NeedsLogin { get; set; }

		[JsonIgnore]
		public bool InitialSyncDone { get; set; }

		[JsonIgnore]
		public string LastTopic { get; set; }

		[JsonIgnore]
		public DateTime LastActive { get; set; }

		public void Save()
		{
			Manager.Update(this);
		}

		/// <summary>
		/// Password and the local-only fields stay unchanged; the preferences object is replaced by
		/// the incoming one.
		/// </summary>
		public void UpdateWith(User user)
		{
			Username = user.Username;
			FirstName = user.FirstName;
			LastName = user.LastName;
			QuatenexId = user.QuatenexId;
			Preferences = user.Preferences;
			Save();
		}

		[JsonIgnore]
		public string SerializedPreferences
		{
			get
			{
				// Missing preferences are filled with defaults, so the stored text is always a
				// serialized object.
				if (Preferences == null)
				{
					Preferences = new UserPreferences();
				}
				return JsonConvert.SerializeObject(Preferences);
			}
			set
			{
				if (value == null)
				{
					value = "{}";
				}
				Preferences = JsonConvert.DeserializeObject<UserPreferences>(value);
			}
		}

		[JsonProperty("preferences"), Ignore]
		public UserPreferences Preferences { get; set; }

		public void SavePreferences()
		{
			Save();
			Update.CreateNew(Manager.ActiveUserData, "UserPreferences", Preferences).Submit();
		}

		public class DiscoveryStatus
		{
			[JsonProperty("login")]
			public string Login { get; set; }

			[JsonProperty("exists")]
			public bool Exists { get; set; }

			[JsonProperty("need_auth")]
			public bool NeedAuth { get; set; }

			[JsonProperty("can_register")]
			public bool CanRegister { get; set; }

			[JsonProperty("user")]
			public User User { get; set; }
		}

	}

	public class UserPreferences
	{
		public UserPreferences()
		{
			// Starts with an empty hidden list, so callers can add to it without a null check.
			BroadcastsHidden = new List<string>();
		}

		[JsonProperty("default_language")]
		public string DefaultLanguage { get; set; }

		[JsonProperty("broadcasts_hidden")]
		public List<string> BroadcastsHidden { get; set; }
		
		[JsonProperty("personal_mail_message")]
		public string PersonalMailMessage { get; set; }
	}

}
