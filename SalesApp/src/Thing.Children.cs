using System.Collections.Generic;
using System.Linq;

namespace SalesApp
{
	public partial class Thing
	{
		/// <summary>
		/// The stored children of type T, in their Rank order. Reads storage on every call.
		/// </summary>
		public List<T> Children<T>() where T : Thing, new()
		{
			return ChildIds(typeof(T).Name).Where(id => Manager.Exists<T>(id)).Select(id => WithVariants(Manager.Get<T>(id))).ToList();
		}

		/// <summary>
		/// Fills Variants with the stored things of the same type whose VariantOf names this one.
		/// </summary>
		T WithVariants<T>(T thing) where T : Thing, new()
		{
			string id = thing.Id;
			thing.Variants = Manager.GetAll<T>().Where(t => t.VariantOf == id).ToList<Thing>();
			return thing;
		}

		/// <summary>
		/// Ids of the children of the given kinds, in their Rank order.
		/// </summary>
		IEnumerable<string> ChildIds(params string[] kinds)
		{
			string id = Id;
			return Manager.GetAll<Child>().Where(c => c.ParentId == id).OrderBy(c => c.Rank).ToList()
				.Where(c => kinds.Contains(c.ChildType)).Select(c => c.ChildId);
		}
	}
}
