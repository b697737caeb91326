// Stand-in for Android.Widget adapter views: ListView, GridView, ExpandableListView and Spinner, which materialise their rows through the adapter.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Database;
using Android.Graphics.Drawables;
using Android.Host;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    /// <summary>
    /// Adapter views keep three parallel lists (row views, the adapter position of each, and its
    /// view type) that Materialize rebuilds from Rows() whenever a data-set observer, an adapter
    /// swap or an expand/collapse has marked them dirty. The rebuild offers each slot's old row
    /// back as the convert view when the type matches. ExpandableListView and AbsSpinner override
    /// Rows to yield groups with children or only the selected row. AfterMaterialize applies
    /// checked states or fires the spinner's selection. A touch that reaches a row goes through
    /// ClickRow to PerformItemClick or the group and child handlers.
    /// </summary>
    public enum ChoiceMode
    {
        None = 0, Single = 1, Multiple = 2, MultipleModal = 3,
    }

    public abstract class AdapterView : ViewGroup
    {
        public const int InvalidPosition = -1;

        internal sealed class Observer : DataSetObserver
        {
            readonly AdapterView view;
            public Observer(AdapterView view) { this.view = view; }
            public override void OnChanged() => view.DataChanged();
            public override void OnInvalidated() => view.DataChanged();
        }

        internal bool dirty;
        internal readonly Observer observer;
        // The adapter position each materialised row stands for.
        internal readonly List<int> positions = new List<int>();
        readonly List<int> types = new List<int>();
        View emptyView;

        public AdapterView(Context context) : base(context) { observer = new Observer(this); }
        public AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { observer = new Observer(this); }
        public AdapterView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { observer = new Observer(this); }
        protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { observer = new Observer(this); }

        internal abstract IAdapter RawAdapter { get; }

        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemLongClickEventArgs> ItemLongClick;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;
        public event EventHandler<NothingSelectedEventArgs> NothingSelected;
        public IOnItemClickListener OnItemClickListener { get; set; }
        public IOnItemSelectedListener OnItemSelectedListener { get; set; }

        public int Count => RawAdapter?.Count ?? 0;
        public virtual int SelectedItemPosition { get; protected set; } = InvalidPosition;
        public Java.Lang.Object SelectedItem => SelectedItemPosition >= 0 && SelectedItemPosition < Count ? GetItemAtPosition(SelectedItemPosition) : null;
        public long SelectedItemId => SelectedItemPosition >= 0 ? GetItemIdAtPosition(SelectedItemPosition) : long.MinValue;
        public View SelectedView => children.FirstOrDefault(c => PositionOf(c) == SelectedItemPosition);
        public int FirstVisiblePosition => positions.Count > 0 ? positions[0] : 0;
        public int LastVisiblePosition => positions.Count > 0 ? positions[positions.Count - 1] : -1;
        public virtual Java.Lang.Object GetItemAtPosition(int position) => RawAdapter == null || position < 0 ? null : RawAdapter.GetItem(position);
        public long GetItemIdAtPosition(int position) => RawAdapter == null || position < 0 ? long.MinValue : RawAdapter.GetItemId(position);
        public virtual void SetSelection(int position) => SelectedItemPosition = position;

        public View EmptyView
        {
            get => emptyView;
            set
            {
                emptyView = value;
                UpdateEmpty();
            }
        }

        void UpdateEmpty()
        {
            if (emptyView == null)
                return;
            bool empty = RawAdapter == null || RawAdapter.IsEmpty;
            emptyView.Visibility = empty ? ViewStates.Visible : ViewStates.Gone;
            Visibility = empty ? ViewStates.Gone : ViewStates.Visible;
        }

        public int GetPositionForView(View view)
        {
            for (var v = view; v != null; v = v.parent)
                if (v.parent == this)
                    return PositionOf(v);
            return InvalidPosition;
        }

        internal int PositionOf(View row)
        {
            int i = children.IndexOf(row);
            return i < 0 ? InvalidPosition : positions[i];
        }

        public override void AddView(View child, int index, ViewGroup.LayoutParams @params) =>
            throw new Java.Lang.UnsupportedOperationException("addView(View, LayoutParams) is not supported in AdapterView");

        public override void RemoveView(View view) => throw new Java.Lang.UnsupportedOperationException("removeView(View) is not supported in AdapterView");

        public override void RemoveAllViews() => throw new Java.Lang.UnsupportedOperationException("removeAllViews() is not supported in AdapterView");

        internal void DataChanged()
        {
            dirty = true;
            UpdateEmpty();
            RequestLayout();
        }

        internal void AdapterChanged(IAdapter old, IAdapter now)
        {
            old?.UnregisterDataSetObserver(observer);
            now?.RegisterDataSetObserver(observer);
            SelectedItemPosition = now != null && now.Count > 0 && this is AbsSpinner ? 0 : InvalidPosition;
            DropRows();
            DataChanged();
        }

        void DropRows()
        {
            bool attached = IsAttachedToWindow;
            foreach (var c in children)
            {
                c.parent = null;
                if (attached)
                    c.DispatchAttached(false);
            }
            children.Clear();
            positions.Clear();
            types.Clear();
        }

        // Rows as (position, view type, factory taking the view to recycle).
        internal virtual IEnumerable<(int Position, int Type, Func<View, View> Make)> Rows()
        {
            var adapter = RawAdapter;
            if (adapter == null)
                yield break;
            // Builds a row for every item at once, stopping after 500, whereas Android creates
            // only the rows that fit on screen, so adapters here get GetView calls for positions a
            // real list would never show yet.
            for (int i = 0; i < adapter.Count && i < 500; i++)
            {
                int p = i;
                yield return (p, adapter.GetItemViewType(p), convert => adapter.GetView(p, convert, this));
            }
        }

        // Builds the row views through the adapter, handing back the old row of the same type for reuse as Android's recycler does.
        internal void Materialize(bool force)
        {
            if (!dirty && !force)
                return;
            dirty = false;
            var oldRows = children.ToList();
            var oldTypes = types.ToList();
            var rows = Rows().ToList();
            bool attached = IsAttachedToWindow;
            var kept = new HashSet<View>();
            var made = new List<(int, int, View)>();
            for (int i = 0; i < rows.Count; i++)
            {
                var convert = i < oldRows.Count && oldTypes[i] == rows[i].Type ? oldRows[i] : null;
                if (convert != null)
                    convert.parent = null;
                var view = rows[i].Make(convert);
                if (view == null)
                    throw new Java.Lang.NullPointerException("Adapter returned a null view for position " + rows[i].Position);
                if (view.parent != null && view.parent != this)
                    throw new Java.Lang.IllegalStateException("The specified child already has a parent.");
                view.parent = this;
                kept.Add(view);
                made.Add((rows[i].Position, rows[i].Type, view));
            }
            foreach (var old in oldRows)
                if (!kept.Contains(old))
                {
                    old.parent = null;
                    if (attached)
                        old.DispatchAttached(false);
                }
            children.Clear();
            positions.Clear();
            types.Clear();
            foreach (var (p, t, v) in made)
            {
                children.Add(v);
                positions.Add(p);
                types.Add(t);
                if (v.LayoutParameters == null)
                    v.LayoutParameters = new AbsListView.LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);
                if (attached && !oldRows.Contains(v))
                    v.DispatchAttached(true);
            }
            AfterMaterialize();
        }

        internal virtual void AfterMaterialize() { }

        public virtual bool PerformItemClick(View view, int position, long id)
        {
            bool handled = false;
            if (OnItemClickListener != null)
            {
                OnItemClickListener.OnItemClick(this, view, position, id);
                handled = true;
            }
            if (ItemClick != null)
            {
                ItemClick(this, new ItemClickEventArgs(this, view, position, id));
                handled = true;
            }
            return handled;
        }

        internal bool PerformItemLongClick(View view, int position, long id)
        {
            if (ItemLongClick == null)
                return false;
            var e = new ItemLongClickEventArgs(true, this, view, position, id);
            ItemLongClick(this, e);
            return e.Handled;
        }

        internal void FireSelected(int position)
        {
            if (position >= 0)
            {
                var view = children.FirstOrDefault(c => PositionOf(c) == position);
                OnItemSelectedListener?.OnItemSelected(this, view, position, GetItemIdAtPosition(position));
                ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, view, position, GetItemIdAtPosition(position)));
            }
            else
            {
                OnItemSelectedListener?.OnNothingSelected(this);
                NothingSelected?.Invoke(this, new NothingSelectedEventArgs(this));
            }
        }

        /// <summary>
        /// Rows are never measured or positioned, so properties such as Divider, DividerHeight,
        /// ItemsCanFocus and NumColumns are only stored and change nothing on screen, unlike
        /// Android.
        /// </summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b) { }

        public interface IOnItemClickListener : IJavaObject
        {
            void OnItemClick(AdapterView parent, View view, int position, long id);
        }

        public interface IOnItemSelectedListener : IJavaObject
        {
            void OnItemSelected(AdapterView parent, View view, int position, long id);
            void OnNothingSelected(AdapterView parent);
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }

        public class ItemLongClickEventArgs : EventArgs
        {
            public ItemLongClickEventArgs(bool handled, AdapterView parent, View view, int position, long id) { Handled = handled; Parent = parent; View = view; Position = position; Id = id; }
            public bool Handled { get; set; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }

        public class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }

        public class NothingSelectedEventArgs : EventArgs
        {
            public NothingSelectedEventArgs(AdapterView parent) { Parent = parent; }
            public AdapterView Parent { get; }
        }
    }

    public abstract class AdapterView<T> : AdapterView where T : class, IAdapter
    {
        T adapter;

        public AdapterView(Context context) : base(context) { }
        public AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public AdapterView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        internal override IAdapter RawAdapter => adapter;

        public virtual T Adapter
        {
            get => adapter;
            set
            {
                var old = adapter;
                adapter = value;
                AdapterChanged(old, value);
            }
        }
    }

    public abstract class AbsListView : AdapterView<IListAdapter>
    {
        readonly HashSet<int> checkedPositions = new HashSet<int>();

        public AbsListView(Context context) : base(context) { }
        public AbsListView(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }
        public AbsListView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            if (attrs is XmlAttributeSet a)
                ChoiceMode = a.Text("choiceMode") switch { "singleChoice" => ChoiceMode.Single, "multipleChoice" => ChoiceMode.Multiple, _ => ChoiceMode.None };
        }

        protected AbsListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public ChoiceMode ChoiceMode { get; set; }
        public bool FastScrollEnabled { get; set; }
        public int CheckedItemPosition => ChoiceMode == ChoiceMode.Single && checkedPositions.Count == 1 ? checkedPositions.First() : InvalidPosition;
        public int CheckedItemCount => checkedPositions.Count;
        public bool IsItemChecked(int position) => checkedPositions.Contains(position);
        /// <summary>
        /// Does nothing, whereas Android scrolls the list toward the position.
        /// </summary>
        public void SmoothScrollToPosition(int position) { }

        public void SetItemChecked(int position, bool value)
        {
            if (ChoiceMode == ChoiceMode.None)
                return;
            if (ChoiceMode == ChoiceMode.Single && value)
                checkedPositions.Clear();
            if (value)
                checkedPositions.Add(position);
            else
                checkedPositions.Remove(position);
            ApplyChecked();
        }

        public void ClearChoices()
        {
            checkedPositions.Clear();
            ApplyChecked();
        }

        internal override void AfterMaterialize() => ApplyChecked();

        void ApplyChecked()
        {
            if (ChoiceMode == ChoiceMode.None)
                return;
            foreach (var row in children)
            {
                bool on = checkedPositions.Contains(PositionOf(row));
                if (row is CheckedTextView ct)
                    ct.Checked = on;
                else if (row is CompoundButton cb)
                    cb.Checked = on;
                else
                    row.Activated = on;
            }
        }

        public override bool PerformItemClick(View view, int position, long id)
        {
            if (ChoiceMode == ChoiceMode.Single)
                SetItemChecked(position, true);
            else if (ChoiceMode == ChoiceMode.Multiple || ChoiceMode == ChoiceMode.MultipleModal)
                SetItemChecked(position, !IsItemChecked(position));
            return base.PerformItemClick(view, position, id);
        }

        // A tap that no row view consumed selects the row it landed in.
        public override bool OnTouchEvent(MotionEvent e)
        {
            if (!Enabled)
                return Clickable;
            View row = null;
            for (var v = e.Target; v != null; v = v.parent)
                if (v.parent == this)
                {
                    row = v;
                    break;
                }
            if (row == null)
                return base.OnTouchEvent(e);
            if (e.Action == MotionEventActions.Up)
                ClickRow(row);
            return true;
        }

        internal virtual void ClickRow(View row)
        {
            int p = PositionOf(row);
            if (RawAdapter is IListAdapter la && p >= 0 && p < la.Count && !la.IsEnabled(p))
                return;
            PerformItemClick(row, p, GetItemIdAtPosition(p));
        }

        public new class LayoutParams : ViewGroup.LayoutParams
        {
            public LayoutParams(int w, int h) : base(w, h) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
        }
    }

    public class ListView : AbsListView
    {
        public ListView(Context context) : base(context) { }
        public ListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ListView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected ListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public bool ItemsCanFocus { get; set; }
        public Drawable Divider { get; set; }
        public int DividerHeight { get; set; }
    }

    public class GridView : AbsListView
    {
        public GridView(Context context) : base(context) { }
        public GridView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            if ((attrs as XmlAttributeSet)?.Text("numColumns") is string n && int.TryParse(n, out int cols))
                NumColumns = cols;
        }

        /// <summary>
        /// Reads no numColumns attribute, unlike the two-argument constructor and Android, so
        /// NumColumns stays -1 here.
        /// </summary>
        public GridView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected GridView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int NumColumns { get; set; } = -1;
        public void SetNumColumns(int numColumns) => NumColumns = numColumns;
    }

    public class ExpandableListView : ListView
    {
        IExpandableListAdapter expandable;
        readonly HashSet<int> expanded = new HashSet<int>();
        // (group, child) for each row; child -1 is the group row itself.
        readonly List<(int Group, int Child)> rowKeys = new List<(int, int)>();
        readonly Observer expandableObserver;

        sealed class Observer : DataSetObserver
        {
            readonly ExpandableListView view;
            public Observer(ExpandableListView view) { this.view = view; }
            public override void OnChanged() => view.DataChanged();
            public override void OnInvalidated() => view.DataChanged();
        }

        public ExpandableListView(Context context) : base(context) { expandableObserver = new Observer(this); }
        public ExpandableListView(Context context, IAttributeSet attrs) : base(context, attrs) { expandableObserver = new Observer(this); }
        public ExpandableListView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { expandableObserver = new Observer(this); }
        protected ExpandableListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { expandableObserver = new Observer(this); }

        public event EventHandler<ChildClickEventArgs> ChildClick;
        public event EventHandler<GroupClickEventArgs> GroupClick;
        public event EventHandler<GroupExpandEventArgs> GroupExpand;
        public event EventHandler<GroupCollapseEventArgs> GroupCollapse;

        public IExpandableListAdapter ExpandableListAdapter => expandable;
        public Drawable GroupIndicator { get; private set; }

        public void SetAdapter(IExpandableListAdapter adapter)
        {
            expandable?.UnregisterDataSetObserver(expandableObserver);
            expandable = adapter;
            expandable?.RegisterDataSetObserver(expandableObserver);
            expanded.Clear();
            DataChanged();
        }

        public void SetGroupIndicator(Drawable groupIndicator) => GroupIndicator = groupIndicator;
        /// <summary>
        /// The child indicator is dropped; Android draws it beside child rows.
        /// </summary>
        public void SetChildIndicator(Drawable childIndicator) { }
        public bool IsGroupExpanded(int groupPosition) => expanded.Contains(groupPosition);

        public bool ExpandGroup(int groupPosition)
        {
            if (!expanded.Add(groupPosition))
                return false;
            expandable?.OnGroupExpanded(groupPosition);
            GroupExpand?.Invoke(this, new GroupExpandEventArgs(groupPosition));
            DataChanged();
            return true;
        }

        public bool CollapseGroup(int groupPosition)
        {
            if (!expanded.Remove(groupPosition))
                return false;
            expandable?.OnGroupCollapsed(groupPosition);
            GroupCollapse?.Invoke(this, new GroupCollapseEventArgs(groupPosition));
            DataChanged();
            return true;
        }

        internal override IEnumerable<(int Position, int Type, Func<View, View> Make)> Rows()
        {
            rowKeys.Clear();
            if (expandable == null)
                yield break;
            int n = 0;
            for (int g = 0; g < expandable.GroupCount; g++)
            {
                int group = g;
                bool open = expanded.Contains(g);
                rowKeys.Add((g, -1));
                yield return (n++, -1, convert => expandable.GetGroupView(group, open, convert, this));
                if (!open)
                    continue;
                int count = expandable.GetChildrenCount(g);
                for (int c = 0; c < count; c++)
                {
                    int child = c;
                    rowKeys.Add((g, c));
                    yield return (n++, 0, convert => expandable.GetChildView(group, child, child == count - 1, convert, this));
                }
            }
        }

        internal (int Group, int Child) RowKey(int i) => i >= 0 && i < rowKeys.Count ? rowKeys[i] : (-1, -1);

        internal View RowFor(int group, int child)
        {
            Materialize(false);
            int i = rowKeys.IndexOf((group, child));
            return i >= 0 && i < children.Count ? children[i] : null;
        }

        internal override void ClickRow(View row)
        {
            int i = children.IndexOf(row);
            if (i < 0 || i >= rowKeys.Count)
                return;
            var (g, c) = rowKeys[i];
            if (c < 0)
                ClickGroup(row, g);
            else
                ClickChild(row, g, c);
        }

        internal void ClickGroup(View row, int g)
        {
            if (GroupClick != null)
            {
                var e = new GroupClickEventArgs(true, this, row, g, expandable.GetGroupId(g));
                GroupClick(this, e);
                if (e.Handled)
                    return;
            }
            if (expanded.Contains(g))
                CollapseGroup(g);
            else
                ExpandGroup(g);
        }

        internal bool ClickChild(View row, int g, int c)
        {
            if (ChildClick == null)
                return false;
            var e = new ChildClickEventArgs(true, this, row, g, c, expandable.GetChildId(g, c));
            ChildClick(this, e);
            return e.Handled;
        }

        public class ChildClickEventArgs : EventArgs
        {
            public ChildClickEventArgs(bool handled, ExpandableListView parent, View clickedView, int groupPosition, int childPosition, long id)
            {
                Handled = handled; Parent = parent; ClickedView = clickedView; GroupPosition = groupPosition; ChildPosition = childPosition; Id = id;
            }

            public bool Handled { get; set; }
            public ExpandableListView Parent { get; }
            public View ClickedView { get; }
            public int GroupPosition { get; }
            public int ChildPosition { get; }
            public long Id { get; }
        }

        public class GroupClickEventArgs : EventArgs
        {
            public GroupClickEventArgs(bool handled, ExpandableListView parent, View clickedView, int groupPosition, long id)
            {
                Handled = handled; Parent = parent; ClickedView = clickedView; GroupPosition = groupPosition; Id = id;
            }

            public bool Handled { get; set; }
            public ExpandableListView Parent { get; }
            public View ClickedView { get; }
            public int GroupPosition { get; }
            public long Id { get; }
        }

        public class GroupExpandEventArgs : EventArgs
        {
            public GroupExpandEventArgs(int groupPosition) { GroupPosition = groupPosition; }
            public int GroupPosition { get; }
        }

        public class GroupCollapseEventArgs : EventArgs
        {
            public GroupCollapseEventArgs(int groupPosition) { GroupPosition = groupPosition; }
            public int GroupPosition { get; }
        }
    }

    public abstract class AbsSpinner : AdapterView<ISpinnerAdapter>
    {
        int lastFired = InvalidPosition;

        public AbsSpinner(Context context) : base(context) { }
        public AbsSpinner(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public AbsSpinner(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected AbsSpinner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public override void SetSelection(int position)
        {
            SelectedItemPosition = position;
            DataChanged();
        }

        public void SetSelection(int position, bool animate) => SetSelection(position);

        // The spinner shows its selected row only.
        internal override IEnumerable<(int Position, int Type, Func<View, View> Make)> Rows()
        {
            var adapter = RawAdapter;
            int p = SelectedItemPosition;
            if (adapter != null && p >= 0 && p < adapter.Count)
                yield return (p, adapter.GetItemViewType(p), convert => adapter.GetView(p, convert, this));
        }

        // Like Android, the selection is reported on the layout that follows a change.
        internal override void AfterMaterialize()
        {
            if (SelectedItemPosition == lastFired)
                return;
            lastFired = SelectedItemPosition;
            FireSelected(SelectedItemPosition);
        }
    }

    public class Spinner : AbsSpinner
    {
        PopupWindow dropDown;

        public Spinner(Context context) : base(context) { Clickable = true; }
        public Spinner(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; Prompt = (attrs as XmlAttributeSet)?.Text("prompt"); }
        public Spinner(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Clickable = true; }
        protected Spinner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public string Prompt { get; set; }

        // A tap opens the drop-down list; picking a row selects it.
        public override bool PerformClick()
        {
            if (base.PerformClick())
                return true;
            if (RawAdapter is not ISpinnerAdapter adapter)
                return false;
            var list = new ListView(Context) { Adapter = new DropDownAdapter(adapter) };
            list.ItemClick += (s, e) =>
            {
                SetSelection(e.Position);
                dropDown.Dismiss();
            };
            dropDown = new PopupWindow(list, Width, ViewGroup.LayoutParams.WrapContent, true);
            dropDown.ShowAsDropDown(this);
            return true;
        }

        sealed class DropDownAdapter : BaseAdapter
        {
            readonly ISpinnerAdapter inner;
            public DropDownAdapter(ISpinnerAdapter inner) { this.inner = inner; }
            public override int Count => inner.Count;
            public override Java.Lang.Object GetItem(int position) => inner.GetItem(position);
            public override long GetItemId(int position) => inner.GetItemId(position);
            public override View GetView(int position, View convertView, ViewGroup parent) => inner.GetDropDownView(position, convertView, parent);
        }
    }
}

namespace Java.Lang
{
    public class UnsupportedOperationException : RuntimeException
    {
        public UnsupportedOperationException(string message) : base(message) { }
    }

    public class NullPointerException : RuntimeException
    {
        public NullPointerException(string message) : base(message) { }
    }
}
