// Stand-in for Android.Widget adapters: IAdapter and its family, BaseAdapter, BaseAdapter<T>, ArrayAdapter, BaseExpandableListAdapter.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Database;
using Android.Host;
using Android.Runtime;
using Android.Views;

namespace Android.Database
{
    public abstract class DataSetObserver : Java.Lang.Object
    {
        public virtual void OnChanged() { }
        public virtual void OnInvalidated() { }
    }
}

namespace Android.Widget
{
    public interface IAdapter : IJavaObject, IDisposable
    {
        int Count { get; }
        bool HasStableIds { get; }
        bool IsEmpty { get; }
        int ViewTypeCount { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        int GetItemViewType(int position);
        View GetView(int position, View convertView, ViewGroup parent);
        void RegisterDataSetObserver(DataSetObserver observer);
        void UnregisterDataSetObserver(DataSetObserver observer);
    }

    public interface IListAdapter : IAdapter
    {
        bool AreAllItemsEnabled();
        bool IsEnabled(int position);
    }

    public interface ISpinnerAdapter : IAdapter
    {
        View GetDropDownView(int position, View convertView, ViewGroup parent);
    }

    public interface IExpandableListAdapter : IJavaObject, IDisposable
    {
        int GroupCount { get; }
        bool HasStableIds { get; }
        bool IsEmpty { get; }
        int GetChildrenCount(int groupPosition);
        Java.Lang.Object GetGroup(int groupPosition);
        Java.Lang.Object GetChild(int groupPosition, int childPosition);
        long GetGroupId(int groupPosition);
        long GetChildId(int groupPosition, int childPosition);
        View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
        View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
        bool IsChildSelectable(int groupPosition, int childPosition);
        void OnGroupExpanded(int groupPosition);
        void OnGroupCollapsed(int groupPosition);
        bool AreAllItemsEnabled();
        void RegisterDataSetObserver(DataSetObserver observer);
        void UnregisterDataSetObserver(DataSetObserver observer);
    }

    // Holds a managed value where Java wants an object (items of generic adapters).
    public sealed class JavaHolder : Java.Lang.Object
    {
        public JavaHolder(object instance) { Instance = instance; }
        public object Instance { get; }
        public override string ToString() => Instance?.ToString();

        internal static Java.Lang.Object Box(object o) => o switch
        {
            null => null,
            Java.Lang.Object j => j,
            string s => s,
            _ => new JavaHolder(o),
        };

        internal static object Unbox(Java.Lang.Object o) => o is JavaHolder h ? h.Instance : o;
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        readonly List<DataSetObserver> observers = new List<DataSetObserver>();

        public BaseAdapter() { }
        protected BaseAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public abstract int Count { get; }
        public virtual bool HasStableIds => false;
        public virtual bool IsEmpty => Count == 0;
        public virtual int ViewTypeCount => 1;
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public virtual int GetItemViewType(int position) => 0;
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public virtual View GetDropDownView(int position, View convertView, ViewGroup parent) => GetView(position, convertView, parent);
        public virtual bool AreAllItemsEnabled() => true;
        public virtual bool IsEnabled(int position) => true;
        /// <summary>
        /// In this stub duplicates are kept and an unregistered observer is removed without error,
        /// unlike Android, which throws IllegalStateException for a second registration or an
        /// unknown observer and IllegalArgumentException for null.
        /// </summary>
        public virtual void RegisterDataSetObserver(DataSetObserver observer) => observers.Add(observer);
        public virtual void UnregisterDataSetObserver(DataSetObserver observer) => observers.Remove(observer);

        public virtual void NotifyDataSetChanged()
        {
            foreach (var o in observers.ToList())
                o.OnChanged();
        }

        public virtual void NotifyDataSetInvalidated()
        {
            foreach (var o in observers.ToList())
                o.OnInvalidated();
        }
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public BaseAdapter() { }
        protected BaseAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public abstract T this[int position] { get; }
        public override Java.Lang.Object GetItem(int position) => JavaHolder.Box(this[position]);
    }

    public class ArrayAdapter : BaseAdapter
    {
        internal readonly List<object> items;
        readonly int resource, fieldId;
        int dropDownResource;

        public ArrayAdapter(Context context, int resource) : this(context, resource, 0, new List<object>()) { }
        public ArrayAdapter(Context context, int resource, int textViewResourceId) : this(context, resource, textViewResourceId, new List<object>()) { }
        public ArrayAdapter(Context context, int resource, IList<Java.Lang.Object> objects) : this(context, resource, 0, objects.Cast<object>().ToList()) { }
        public ArrayAdapter(Context context, int resource, Java.Lang.Object[] objects) : this(context, resource, 0, objects.Cast<object>().ToList()) { }

        internal ArrayAdapter(Context context, int resource, int textViewResourceId, List<object> objects)
        {
            Context = context;
            this.resource = dropDownResource = resource;
            fieldId = textViewResourceId;
            // The list- and array-taking constructors pass in a copy made with ToList, so later
            // changes to the caller's collection are not seen, unlike Android, which keeps the
            // list it is given.
            items = objects;
        }

        public Context Context { get; }
        /// <summary>
        /// The flag stays as set in this stub because NotifyDataSetChanged is not overridden,
        /// unlike Android's ArrayAdapter, which sets it back to true whenever notifyDataSetChanged
        /// runs.
        /// </summary>
        public bool NotifyOnChange { get; set; } = true;
        public override int Count => items.Count;
        public override Java.Lang.Object GetItem(int position) => JavaHolder.Box(items[position]);
        public override long GetItemId(int position) => position;
        public void SetDropDownViewResource(int resource) => dropDownResource = resource;
        public void Clear() => Change(() => items.Clear());
        public void Sort(Comparison<object> comparison) => Change(() => items.Sort(comparison));

        internal void Change(Action a)
        {
            a();
            if (NotifyOnChange)
                NotifyDataSetChanged();
        }

        public override View GetView(int position, View convertView, ViewGroup parent) => CreateView(position, convertView, parent, resource);
        public override View GetDropDownView(int position, View convertView, ViewGroup parent) => CreateView(position, convertView, parent, dropDownResource);

        View CreateView(int position, View convertView, ViewGroup parent, int layout)
        {
            View view = convertView;
            if (view == null)
            {
                if (layout == Android.Resource.Layout.SimpleListItem1 || layout == Android.Resource.Layout.SimpleSpinnerItem
                    || layout == Android.Resource.Layout.SimpleSpinnerDropDownItem || layout == Android.Resource.Layout.SimpleDropDownItem1Line)
                    view = new TextView(Context) { Id = Android.Resource.Id.Text1 };
                else if (layout == Android.Resource.Layout.SimpleListItemSingleChoice || layout == Android.Resource.Layout.SimpleListItemMultipleChoice)
                    view = new CheckedTextView(Context) { Id = Android.Resource.Id.Text1 };
                else
                    view = LayoutInflater.From(Context).Inflate(layout, parent, false);
            }
            var text = fieldId == 0 ? view as TextView : view.FindViewById<TextView>(fieldId);
            if (text == null)
                throw new Java.Lang.IllegalStateException("ArrayAdapter requires the resource ID to be a TextView");
            text.Text = items[position]?.ToString();
            return view;
        }
    }

    public class ArrayAdapter<T> : ArrayAdapter
    {
        public ArrayAdapter(Context context, int resource) : base(context, resource, 0, new List<object>()) { }
        public ArrayAdapter(Context context, int resource, int textViewResourceId) : base(context, resource, textViewResourceId, new List<object>()) { }
        public ArrayAdapter(Context context, int resource, IList<T> objects) : base(context, resource, 0, objects.Cast<object>().ToList()) { }
        public ArrayAdapter(Context context, int resource, T[] objects) : base(context, resource, 0, objects.Cast<object>().ToList()) { }
        public ArrayAdapter(Context context, int resource, int textViewResourceId, IList<T> objects) : base(context, resource, textViewResourceId, objects.Cast<object>().ToList()) { }
        public ArrayAdapter(Context context, int resource, int textViewResourceId, T[] objects) : base(context, resource, textViewResourceId, objects.Cast<object>().ToList()) { }

        public new T GetItem(int position) => (T)items[position];
        public T this[int position] => (T)items[position];
        public int GetPosition(T item) => items.IndexOf(item);
        public void Add(T item) => Change(() => items.Add(item));
        public void AddAll(ICollection<T> collection) => Change(() => items.AddRange(collection.Cast<object>()));
        public void AddAll(params T[] values) => Change(() => items.AddRange(values.Cast<object>()));
        public void Insert(T item, int index) => Change(() => items.Insert(index, item));
        public void Remove(T item) => Change(() => items.Remove(item));
    }

    public abstract class BaseExpandableListAdapter : Java.Lang.Object, IExpandableListAdapter
    {
        readonly List<DataSetObserver> observers = new List<DataSetObserver>();

        public BaseExpandableListAdapter() { }
        protected BaseExpandableListAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public abstract int GroupCount { get; }
        public abstract bool HasStableIds { get; }
        public virtual bool IsEmpty => GroupCount == 0;
        public virtual int ChildTypeCount => 1;
        public virtual int GroupTypeCount => 1;
        public abstract int GetChildrenCount(int groupPosition);
        public abstract Java.Lang.Object GetGroup(int groupPosition);
        public abstract Java.Lang.Object GetChild(int groupPosition, int childPosition);
        public abstract long GetGroupId(int groupPosition);
        public abstract long GetChildId(int groupPosition, int childPosition);
        public abstract View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
        public abstract View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
        public abstract bool IsChildSelectable(int groupPosition, int childPosition);
        public virtual int GetChildType(int groupPosition, int childPosition) => 0;
        public virtual int GetGroupType(int groupPosition) => 0;
        public virtual long GetCombinedChildId(long groupId, long childId) => long.MinValue | ((groupId & 0x7FFFFFFF) << 32) | (childId & 0xFFFFFFFF);
        public virtual long GetCombinedGroupId(long groupId) => (groupId & 0x7FFFFFFF) << 32;
        public virtual void OnGroupExpanded(int groupPosition) { }
        public virtual void OnGroupCollapsed(int groupPosition) { }
        public virtual bool AreAllItemsEnabled() => true;
        /// <summary>
        /// As in BaseAdapter, this stub keeps duplicate observers and ignores unknown ones on
        /// removal, unlike Android, which throws in both cases.
        /// </summary>
        public virtual void RegisterDataSetObserver(DataSetObserver observer) => observers.Add(observer);
        public virtual void UnregisterDataSetObserver(DataSetObserver observer) => observers.Remove(observer);

        public virtual void NotifyDataSetChanged()
        {
            foreach (var o in observers.ToList())
                o.OnChanged();
        }

        public virtual void NotifyDataSetInvalidated()
        {
            foreach (var o in observers.ToList())
                o.OnInvalidated();
        }
    }
}
