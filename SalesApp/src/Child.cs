/*
 * Stored link row from a parent to a child, each given by id and type, plus a rank; all five
 * columns are indexed.
 */
using BelroNex.Mono.Model;
using Newtonsoft.Json;
using SQLite;

namespace SalesApp
{
	public class Child : DBObject
	{
		[Indexed]
		public string ParentId { get; set; }
		[Indexed]
		public string ParentType { get; set; }
		[Indexed]
		public string ChildId { get; set; }
		[Indexed]
		public string ChildType { get; set; }
		[Indexed]
		public int Rank { get; set; }
	}
}
