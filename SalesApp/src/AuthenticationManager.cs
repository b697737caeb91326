using System;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;

using System.Threading.Tasks;

using Newtonsoft.Json;
using BelroNex.Mono;
using BelroNex.Mono.Model;
using Newtonsoft.Json.Linq;

namespace SalesApp
{
	/// <summary>
	/// Holds the active user and raises LoggedIn/LoggedOut; AppData and UserData lifetime follow
	/// these events.
	/// </summary>
	public class AuthenticationManager
	{
		private AppData appData;

		public AuthenticationManager(AppData appData)
		{
			this.appData = appData;
		}

		public event Action LoggedOut;
		public event Action<User> LoggedIn;

		public User User { get; private set; }
		public void Register(string backend, string id, string username, string password, string label, bool active) { Register(new User { Id = id, Backend = backend, Username = username, Password = password, FirstName=label }, active); }
		/// <summary>
		/// Locking on this makes the exists-then-add/update step atomic across calls on this
		/// manager, so concurrent login completions cannot add the same id twice.
		/// </summary>
		public void Register(User user, bool activate)
		{
			lock(this)
			{
				// update password if needed
				if (appData.Exists<User>(user.Id)) 
				{
					// For a known id only the password and NeedsLogin change; other fields of the
					// stored user are kept, and the passed-in user object is not saved.
					User u = appData.Get<User>(user.Id);
					u.Password = user.Password;
					u.NeedsLogin = false;
					
					appData.Update(u, false);
					
				} else {
					appData.Add(user, false);
				}
				
				// activate if requested to do so
				if(activate) {
					SetActive(user.Id);
				}
			}
		}

		internal User FindUser(string backend, string username)
		{
			return appData.GetAll<User>().Where(u => u.Username == username && u.Backend == backend).FirstOrDefault();
		}
		
		public bool HasActive { get { return User != null; } }
		/// <summary>
		/// Throws NoSuchUserException for an unknown id; otherwise stamps LastActive and raises
		/// LoggedIn, which creates a fresh UserData each time, even for the same user.
		/// </summary>
		public void SetActive(string id)
		{
			if (!appData.Exists<User>(id)) {
				throw new NoSuchUserException();
			}
			
			User = appData.Get<User>(id);
			User.LastActive = DateTime.Now;
			appData.Update(User, false);
			
			// notify everyone that we have a new and awesome user!
			if (LoggedIn != null)
				LoggedIn(User);
		}

		public void Logout(bool mark_login_needed = false)
		{
			if(HasActive)
			{
				// Setting NeedsLogin excludes this user from ActivateIfPossible until a later
				// Register clears it.
				if (mark_login_needed)
				{
					User.NeedsLogin = true;
					appData.Update(User, false);
				}
				User = null;
			}
			
			// post notification
			if (LoggedOut != null)
				LoggedOut();
		}

		public class NoSuchUserException : Exception 
		{
		}
		
		public Task<User.DiscoveryStatus> Discover(string backend, string username)
		{
			DiscoverRequest discover_request = new DiscoverRequest { Email = username };

			return appData.Backend.Post(backend, "api/users/discover", discover_request, Backend.RequestOptions.NoAuth)
				.ContinueWith<User.DiscoveryStatus>(
					(task) => {
						// task.Result rethrows a failed Post as an AggregateException through this
						// task.
						return task.Result.DecodeJson<User.DiscoveryStatus>();
					}
				);
		}
		
		private class DiscoverRequest
		{
			public DiscoverRequest() {}
			[JsonProperty("email")]
			public string Email { get; set; }
		}


		/**
		 * Activates either the last user, or the most recently logged in user with a valid password if there exists such a user, 
		 * and no active user exists.
		 **/
		public void ActivateIfPossible()
		{
			if (HasActive)
				return;

			// Users flagged NeedsLogin are skipped; the newest LastActive wins.
			var users = appData.GetAll<User>().Where(u => u.NeedsLogin != true).OrderByDescending(u => u.LastActive);
			
			
			if(users.Count() > 0)
			{
				List<User> ls = new List<User>(users);
				ls.Sort((x,y) => -x.LastActive.CompareTo(y.LastActive));
				
				SetActive(ls[0].Id);
			}
		}
		
		/**
		 * Registers a new user. First submits the user to the backend server for registration.
		 *
		 */
		public Task<bool> RegisterNew(string backend, string email, string first_name, string last_name, string quatenex_id, string default_language)
		{	
			User user = new User { 
				Backend = backend,
				Username = email,
				FirstName = first_name,
				LastName = last_name,
				QuatenexId = quatenex_id,

				Preferences = new UserPreferences { DefaultLanguage = default_language },
			};
			
			return 
				appData.Backend.Post(backend, "api/users/register", user, Backend.RequestOptions.NoAuth)
				.ContinueWith<bool>(
					(task) => {
						// A non-success response yields false and stores nothing locally.
						if (!task.Result.Success)
						{
							return false;
							
						} else {
							User newuser = task.Result.DecodeJson<User>();
							// An unreadable body gives no user, and counts as a failure.
							if (newuser == null) { return false; }
							// Backend is set after decoding because the response does not carry
							// it; login also keeps the typed password for the same reason.
							newuser.Backend = backend; // not part of the response
							newuser.NeedsLogin = false; // we have the username/password
							Register(newuser, true);
							return true;
						}
					}
				);
		}
		
		/**
		 * Submits an authentication request to the backend to see if the credentials are correct.
		 **/
		public Task<bool> TryLogin(string backend, string email, string password)
		{			
			User user = new User { 
				Backend = backend,
				Username = email,
				Password = password,
			};
			
			// AllowForbidden lets a rejected login come back as an unsuccessful result, so it
			// returns false instead of failing the task.
			return appData.Backend.Post(backend, "api/users/login", user, Backend.RequestOptions.NoAuth | Backend.RequestOptions.AllowForbidden)
				.ContinueWith<bool>(
					(task) => {
						if (!task.Result.Success)
						{
							return false;
						} else {
							User newuser = task.Result.DecodeJson<User>();
							if (newuser == null) { return false; }
							newuser.Backend = backend; // not part of the response
							newuser.Password = password;
							newuser.NeedsLogin = false; // we have the username/password
							Register(newuser, true);
							return true;
						}
					}
				);
		}
	}
}
