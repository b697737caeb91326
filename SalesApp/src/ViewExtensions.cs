using System.Collections.Generic;
using System.Linq;

namespace SalesApp
{
	public static class ViewExtensions
	{
		/// <summary>
		/// The child views of view, in their Rank order.
		/// </summary>
		public static IEnumerable<View> Children(this View view)
		{
			string id = view.Id;
			return view.Manager.GetAll<Child>().Where(c => c.ParentId == id).OrderBy(c => c.Rank).ToList()
				.Select(c => view.Manager.Get<View>(c.ChildId));
		}
	}
}
