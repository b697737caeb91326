/*
 * A stored view node with a kind, child ids and a query. The query is persisted as JSON. The
 * config is kept only as JSON text, which callers deserialize to a type of their choosing through
 * Config<T>.
 */
using System.Collections.Generic;
using BelroNex.Mono.Model;
using Newtonsoft.Json;
using SQLite;

namespace SalesApp
{
	public class View : DBObject, IHasChildren<View>
	{
		[JsonProperty("kind")]
		public string Kind { get; set; }

		[JsonProperty("children"), Ignore]
		public List<string> JsonChildren { get; set; }

		[JsonIgnore]
		public string SerializedQuery
		{
			get { return JsonConvert.SerializeObject(Query); }
			set
			{
				if (value == null)
				{
					// A null column leaves Query unchanged instead of clearing it.
					return;
				}
				Query = JsonConvert.DeserializeObject<ViewQuery>(value);
			}
		}

		[JsonProperty("query"), Ignore]
		public ViewQuery Query { get; set; }

		[JsonIgnore]
		public string SerializedConfig { get; set; }

		[JsonProperty("config"), Ignore]
		public object JsonConfig
		{
			// Write-only: the config from JSON is re-serialized straight into SerializedConfig.
			set { SerializedConfig = JsonConvert.SerializeObject(value); }
		}

		public T Config<T>()
		{
			return JsonConvert.DeserializeObject<T>(SerializedConfig);
		}

		string IHasChildren<View>.Id
		{
			get { return Id; }
			set { Id = value; }
		}
	}
	
	

	public class ViewConfig
	{
		
	}

	public class ViewQuery
	{
		[JsonProperty("items")]
		public List<string> Items { get; set; }
	}
}
