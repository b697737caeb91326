/*
 * Tracks timed user activities and uploads them to the backend. ActivityManager closes any
 * activities left open in storage, then keeps newly created ones in an in-memory list that a timer
 * pings every PING_INTERVAL milliseconds while tracking is resumed. Each tick also asks the shared
 * ActivityUploader to post all activities flagged NeedsSubmit. The uploader allows one upload at a
 * time and deletes ended activities once the post succeeds. The timer does not tick until
 * ResumeTracking is called.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using RestSharp;
using System.Linq;
using BelroNex.Mono;

namespace SalesApp
{
	public class ActivityManager
	{
		/// <summary>
		/// Tick period in milliseconds for both the first and the repeated timer callbacks.
		/// </summary>
		const int PING_INTERVAL = 15000;

		UserData userData;
		ActivityUploader uploader;
		System.Threading.Timer timer;
		/// <summary>
		/// Gates uploads only; pinging in UpdateCurrent happens whether or not this is set.
		/// </summary>
		bool active;
		/// <summary>
		/// Used as the lock object by every method that reads or changes it, because the timer
		/// callback runs on a thread-pool thread.
		/// </summary>
		List<Activity> activeActivities = new List<Activity>();

		public ActivityManager(UserData userData)
		{
			this.userData = userData;
			uploader = new ActivityUploader(userData);
			StartTracking();
		}

		/// <summary>
		/// Stored activities with Ended false cannot still be running after a restart, so each one
		/// is closed and flagged for upload before tracking starts.
		/// </summary>
		void StartTracking()
		{
			foreach (Activity oldActivity in userData.GetAll<Activity>().Where(a => a.Ended == false))
			{
				oldActivity.Ended = true;
				oldActivity.NeedsSubmit = true;
				userData.Update(oldActivity);
			}

			// A timer built with only a callback stays idle until Change is called, so nothing
			// fires before ResumeTracking.
			timer = new System.Threading.Timer(UpdateCurrent);
		}

		public void SuspendTracking()
		{
			active = false;
			// A due time of 0 with an infinite period runs UpdateCurrent once right away and then
			// stops. Because active is already false, that last run pings activities but does not
			// upload.
			timer.Change(0, -1);
		}

		public void ResumeTracking()
		{
			lock (activeActivities)
			{
				foreach (Activity activity in activeActivities)
				{
					activity.LastPing = DateTime.Now; // Lose some time
				}
			}
			active = true;
			timer.Change(PING_INTERVAL, PING_INTERVAL);
		}

		/// <summary>
		/// Runs on the timer thread. Pinging happens under the list lock, while the upload runs
		/// after the lock is released so the network call never blocks CreateNew or RemoveActive.
		/// </summary>
		void UpdateCurrent(object state)
		{
			lock (activeActivities)
			{
				foreach (Activity activity in activeActivities)
				{
					activity.Ping();
				}
			}
			if (active)
			{
				uploader.Run();
			}
		}

		internal void RemoveActive(Activity activity)
		{
			lock (activeActivities)
			{
				activeActivities.Remove(activity);
			}
		}

		public Activity CreateNew(string type)
		{
			return CreateNew(null, type);
		}

		/// <summary>
		/// A null topic is stored as an empty Topic string. The activity is saved first and only
		/// then added to the pinged list.
		/// </summary>
		public Activity CreateNew(Topic topic, string type)
		{
			Activity activity = new Activity()
			{
				Id = Guid.NewGuid().ToString(),
				Client = userData.ClientId,
				Type = type,
				Topic = topic == null ? "" : topic.Id,
				StartedAt = DateTime.Now,
			};
			userData.Add(activity);
			lock (activeActivities)
			{
				activeActivities.Add(activity);
			}
			return activity;
		}
	}

	/// <summary>
	/// Posts pending activities and guards against overlapping uploads with the running flag.
	/// </summary>
	public class ActivityUploader
	{
		bool running;
		UserData userData;

		public ActivityUploader(UserData userData)
		{
			this.userData = userData;
		}

		/// <summary>
		/// Must run on every exit path of an upload, including failure, or running stays true and
		/// every later Run returns at once.
		/// </summary>
		void Finish()
		{
			userData.SignalUnsyncedCountChanged();
			running = false;
		}

		public void Run()
		{
			// The check and the set happen under one lock, so two ticks racing here start at most
			// one upload.
			lock (this)
			{
				if (running)
				{
					return;
				}
				running = true;
			}

			var query = userData.GetAll<Activity>().Where(a => a.NeedsSubmit == true);
			if (query.Count() == 0)
			{
				Finish();
				return;
			}

			DoUpload(query.ToList());
		}

		void DoUpload(List<Activity> activities)
		{
			Backend backend = userData.AppData.Backend;
			// The post is asynchronous, so Run returns before it completes and Finish is called
			// from the continuation.
			backend.Post(userData.User, "api/activities", activities, Backend.RequestOptions.Silent).ContinueWith(task =>
			{
				if (task.Result.Success)
				{
					foreach (Activity a in activities)
					{
						// Only ended activities are deleted after a successful post; activities
						// still running stay in storage.
						if (a.Ended)
						{
							userData.Delete(a);
						}
					}
				}
				Finish();
			});
		}
	}
}
