using System;

namespace BelroNex.Mono
{
	/// <summary>
	/// Creates one T on first use; thread-safe.
	/// </summary>
	public class Singleton<T> where T : new()
	{
		private readonly Lazy<T> instance = new Lazy<T> (() => new T ());

		public T Instance { get { return instance.Value; } }
	}
}
