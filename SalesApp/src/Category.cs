/*
 * Category is a named Thing whose name arrives in JSON "meta" and is copied to a stored column.
 */
using Newtonsoft.Json;
using SQLite;

namespace SalesApp
{
	public class Category : Thing, IHasNameField
	{
		public string Name { get; set; }

		[JsonProperty("meta"), Ignore]
		public CategoryMeta JsonMeta { get; set; }

		internal override void UnpackMeta()
		{
			Name = JsonMeta.Name;
		}
	}

	public class CategoryMeta
	{
		[JsonProperty("name")]
		public string Name { get; set; }
	}
}
