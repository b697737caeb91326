using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace SalesApp
{
	/// <summary>
	/// The stored things that a view's query lists, in the query's order. Ids with no stored T are left out.
	/// </summary>
	public class QueryList<T> : IEnumerable<T> where T : Thing, new()
	{
		private readonly List<T> items;

		public QueryList(UserData userData, ViewQuery query)
		{
			items = (query?.Items ?? new List<string>()).Where(id => userData.Exists<T>(id)).Select(id => userData.Get<T>(id)).ToList();
		}

		public T this[int index] { get { return items[index]; } }

		public IEnumerator<T> GetEnumerator()
		{
			return items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
