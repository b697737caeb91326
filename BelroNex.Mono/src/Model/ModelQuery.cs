/*
 * Wraps a sqlite-net table query so that filtering, ordering and paging return new ModelQuery
 * objects that share the same QueryManager and page size. Count and enumeration run through the
 * QueryManager's scheduler. The indexer reads items from a cache of up to three consecutive pages
 * and fetches a missing page with Skip and Take, extending the cache when the page adjoins it.
 * Changing PageSize or calling Invalidate drops the cache and the cached count.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;

using SQLite;

namespace BelroNex.Mono.Model
{
	public class ModelQuery<T> : IEnumerable<T> where T : DBObject, new()
	{
		private TableQuery<T> query;
		private QueryManager qm;

		/// <summary>
		/// cacheStart and cacheSize count pages, not items; a cachedSize of -1 means the count is
		/// unknown.
		/// </summary>
		private int cacheStart = 0, cacheSize = 0;
		private int pageSize = 25;
		private int cachedSize = -1;
		private List<T> cache = null;

		internal ModelQuery(QueryManager qm, TableQuery<T> query)
		{
			this.qm = qm;
			this.query = query;
		}

		/// <summary>
		/// Derived queries copy the page size but start with an empty cache and an unknown count.
		/// </summary>
		private ModelQuery(ModelQuery<T> q, TableQuery<T> query)
		{
			this.qm = q.qm;
			this.query = query;
			this.pageSize = q.PageSize;
		}
			
		public int PageSize {
			get {
				return pageSize;
			}
			set {
				pageSize = value;
				Invalidate ();
			}
		}

		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors"), SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		public T this[int index]
		{
			get { 
				return GetItem (index);
			}
		
			set {
				throw new NotSupportedException ();
			}
		}

		public ModelQuery<T> Clone() {
			return new ModelQuery<T> (this, this.query.Clone<T>());
		}

		public ModelQuery<T> Where(Expression<Func<T, bool>> predExpr) {
			return new ModelQuery<T> (this, this.query.Where (predExpr));
		}

		public ModelQuery<T> Take(int n) {
			return new ModelQuery<T> (this, this.query.Take (n));
		}

		public ModelQuery<T> Skip(int n) {
			return new ModelQuery<T> (this, this.query.Skip (n));
		}

		public ModelQuery<T> Deferred() {
			return new ModelQuery<T> (this, this.query.Deferred ());
		}

		public ModelQuery<T> OrderBy<U>(System.Linq.Expressions.Expression<Func<T, U>> orderExpr) {
			return new ModelQuery<T> (this, this.query.OrderBy (orderExpr));
		}

		public ModelQuery<T> OrderByDescending<U>(Expression<Func<T, U>> orderExpr) {
			return new ModelQuery<T> (this, this.query.OrderByDescending (orderExpr));
		}

		/// <summary>
		/// The count is computed once and reused until Invalidate or a PageSize change, so later
		/// inserts are not seen by this instance.
		/// </summary>
		public int Count() {
			if (cachedSize >= 0) {
				return cachedSize;
			}

			return qm.Scheduler.Execute<int> ((connection) => {
				cachedSize = query.Count ();
				return cachedSize;
			});
		}

		public IEnumerator<T> GetEnumerator()
		{
			return qm.Scheduler.Execute<IEnumerator<T>> ((connection) => {
				return query.GetEnumerator ();
			});
		}

		[SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
		System.Collections.IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public Dictionary<string, T> ToDictionary() {
			var oldPageSize = PageSize;

			// The second Count call reuses the cached value instead of querying again.
			var d = new Dictionary<string, T>(Count());

			if (Count() > 0) {
				PageSize = 10000;

				foreach (var item in this) {
					d.Add (item.Id, item);
				}

				PageSize = oldPageSize;
			}

			return d;
		}

		public void Invalidate() {
			cachedSize = -1;
			cache = null;
		}

		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		private T GetItem(int index) {
			// Initialize cache
			if (cache == null) {
				cacheStart = 0;
				cacheSize = 0;
				cache = new List<T> ();
			}

			// Indexes at or past the count give null instead of throwing.
			if (index >= Count()) return null;

			// Example: PageSize 25 and index 60 give itemStart 50 and page 2. With pages 1 to 2
			// cached (cacheStart 1), the item sits at cache index 60 - 25 = 35.
			var itemStart = index - (index % PageSize);
			var page = itemStart / PageSize;

			var cacheEnd = cacheStart + cacheSize;

			// Is the item cached
			if (page >= cacheStart && page < cacheEnd) {
				// great
				return cache [index - (cacheStart * PageSize)];
			}

			// Fetch the page
			var q = Skip (itemStart).Take (PageSize);

			// Extend cache if page is continuous
			if (page == cacheStart - 1) {
				// Stepping back one page prepends it. At most three pages stay, so the last one is
				// dropped; it may be the partial last page, so all past the three full pages go.
				cacheStart--;
				cacheSize++;

				cache.InsertRange (0, q);

				if (cacheSize > 3) {
					cacheSize--;
					cache.RemoveRange (cacheSize * PageSize, cache.Count - cacheSize * PageSize);
				}
			} else if (page == cacheEnd) {
				// The page right after the cache is appended; once past three pages, the first
				// full page is dropped and cacheStart moves up.
				cacheSize++;

				cache.InsertRange (cache.Count, q);

				if (cacheSize > 3) {
					cacheStart++;
					cacheSize--;
					cache.RemoveRange (0, PageSize);					
				}
			} else {
				// Any other page replaces the whole cache with just that page.
				cacheStart = page;
				cacheSize = 1;

				cache = new List<T> (q);
			}

			return cache [index - (cacheStart * PageSize)];
		}
	}
}
