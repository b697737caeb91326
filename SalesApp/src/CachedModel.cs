/*
 * Caches objects of type T from a UserData store in a dictionary keyed by Id, reading the store
 * only on a cache miss; when no store is passed, it uses the active user data of a new AppData.
 */
using System;
using BelroNex.Mono.Model;
using System.Collections.Generic;

namespace SalesApp
{
	public class CachedModel<T> where T : DBObject, new()
	{
		public CachedModel (UserData mgr = null)
		{
			this.mgr = mgr ?? AppData.CreateNew ().ActiveUserData;
		}

		public Boolean Exists(string key)
		{
			if (cache.ContainsKey (key)) {
				return true;
			} else {
				return mgr.Exists<T> (key);
			}
		}

		public void Add(T obj) 
		{
			mgr.Add<T> (obj);
			// Dictionary.Add throws if the Id is already cached, so each object can be added only
			// once.
			cache.Add (obj.Id, obj);
		}

		public T Get(string key)
		{
			if (key == null) {
				return null;
			}
			if (cache.ContainsKey (key)) {
				return cache [key];
			} else if (mgr.Exists<T> (key)) {
				var obj = mgr.Get<T> (key);
				// A found object is cached, so later calls for the key return the same instance.
				cache.Add (key, obj);
				return obj;
			} else {
				return null;
			}
		}

		UserData mgr;
		Dictionary<string, T> cache = new Dictionary<string, T> ();
	}
}
