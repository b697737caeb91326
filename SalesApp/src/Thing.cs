/*
 * Thing is the base for every JSON-delivered record: it holds fields read only from JSON (kind,
 * child ids, attachments) and hooks that subclasses override. UnpackMeta copies meta into columns,
 * and FilterAttachment and PriorityFor set per-role attachment handling. Children<T1,T2> and
 * Children<T1,T2,T3> gather children of several types into one list ordered by ChildIds. Both
 * interface Id properties forward to the single stored Id.
 */
using BelroNex.Mono;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using SQLite;
using BelroNex.Mono.Model;

namespace SalesApp
{
	public partial class Thing : DBObject<UserData>, IHasAttachments, IHasChildren<Thing>
	{
		[JsonProperty("variantOf"), Indexed]
		public string VariantOf { get; set; }

		/// <summary>
		/// Properties marked Ignore are read from JSON but are not SQLite columns, so they are lost
		/// after a reload from the database.
		/// </summary>
		[JsonProperty("kind"), Ignore]
		public string Kind { get; set; }

		[Ignore, JsonProperty("children")]
		public List<string> JsonChildren { get; set; }

		[JsonProperty("attachments"), Ignore]
		public Dictionary<string, Attachment> JsonAttachments { get; set; }

		/// <summary>
		/// Subclasses override this to copy meta into columns. This default only logs, which is
		/// what an unrecognised kind from ThingConverter reaches.
		/// </summary>
		internal virtual void UnpackMeta()
		{
			Logger.Warning(GetType().Name, "No implementation found for UnpackMeta!");
		}

		public virtual bool FilterAttachment(string role, Attachment attachment)
		{
			return true;
		}

		public virtual int PriorityFor(string role, Attachment attachment)
		{
			return 0;
		}

		[Ignore, JsonIgnore]
		public List<Thing> Variants { get; set; }

		/// <summary>
		/// Dictionary.Add throws if the same id is found twice, including under two different
		/// types.
		/// </summary>
		void AddAllChildren<T>(Dictionary<string, Thing> into) where T : Thing, new()
		{
			foreach (T child in Children<T>())
			{
				into.Add(child.Id, child);
			}
		}

		/// <summary>
		/// Collects all children of both types by id, then walks the ids from ChildIds so the
		/// result follows that order. Ids with no loaded child are logged and skipped, so the
		/// result can be shorter than the id list.
		/// </summary>
		public List<Thing> Children<T1, T2>() where T1 : Thing, new()
													where T2 : Thing, new()
		{
			var childIds = ChildIds(typeof(T1).Name, typeof(T2).Name);
			Dictionary<string, Thing> byId = new Dictionary<string, Thing>();
			AddAllChildren<T1>(byId);
			AddAllChildren<T2>(byId);

			var result = new List<Thing>();
			foreach (string childId in childIds)
			{
				if (!byId.ContainsKey(childId))
				{
					Logger.Warning(GetType().Name, "Unknown id supplied: '{0}'", childId);
					continue;
				}
				result.Add(byId[childId]);
			}
			return result;
		}

		public List<Thing> Children<T1, T2, T3>() where T1 : Thing, new()
													where T2 : Thing, new()
													where T3 : Thing, new()
		{
			var childIds = ChildIds(typeof(T1).Name, typeof(T2).Name, typeof(T3).Name);
			Dictionary<string, Thing> byId = new Dictionary<string, Thing>();
			AddAllChildren<T1>(byId);
			AddAllChildren<T2>(byId);
			AddAllChildren<T3>(byId);

			var result = new List<Thing>();
			foreach (string childId in childIds)
			{
				if (!byId.ContainsKey(childId))
				{
					Logger.Warning(GetType().Name, "Unknown id supplied: '{0}'", childId);
					continue;
				}
				result.Add(byId[childId]);
			}
			return result;
		}

		/// <summary>
		/// Both interfaces declare their own Id; these explicit implementations send both to the
		/// same underlying Id.
		/// </summary>
		string IHasAttachments.Id
		{
			get
			{
				return Id;
			}
			set
			{
				Id = value;
			}
		}

		string IHasChildren<Thing>.Id
		{
			get
			{
				return Id;
			}
			set
			{
				Id = value;
			}
		}
	}
}
