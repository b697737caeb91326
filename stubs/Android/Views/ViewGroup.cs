// Stand-in for Android.Views.ViewGroup, Window and LayoutInflater: view containers, windows with their decor, and building views from layout XML.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Host;
using Android.OS;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    public abstract class ViewGroup : View, IViewParent
    {
        internal readonly List<View> children = new List<View>();

        public ViewGroup(Context context) : base(context) { }
        public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        IViewParent IViewParent.Parent => Parent;

        public int ChildCount => children.Count;
        public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;
        public int IndexOfChild(View child) => children.IndexOf(child);
        public bool ClipChildren { get; set; } = true;
        public DescendantFocusability DescendantFocusability { get; set; }

        public virtual void AddView(View child) => AddView(child, -1);

        public virtual void AddView(View child, int index) => AddView(child, index, child.LayoutParameters ?? GenerateDefaultLayoutParams());

        public virtual void AddView(View child, LayoutParams @params) => AddView(child, -1, @params);

        public virtual void AddView(View child, int width, int height)
        {
            var lp = GenerateDefaultLayoutParams();
            lp.Width = width;
            lp.Height = height;
            AddView(child, -1, lp);
        }

        /// <summary>
        /// The params are stored as given in this stub, unlike Android, which first runs
        /// checkLayoutParams and, when that fails, converts them with
        /// generateLayoutParams(LayoutParams).
        /// </summary>
        public virtual void AddView(View child, int index, LayoutParams @params)
        {
            if (child.parent != null)
                throw new Java.Lang.IllegalStateException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            child.LayoutParameters = @params;
            // An index past the end appends the child in this stub, unlike Android, which throws
            // IndexOutOfBoundsException for an index above the child count; a negative index means
            // the end in both.
            children.Insert(index < 0 || index > children.Count ? children.Count : index, child);
            child.parent = this;
            OnViewAdded(child);
            if (IsAttachedToWindow)
                child.DispatchAttached(true);
            RequestLayout();
        }

        public virtual void RemoveView(View view)
        {
            int i = children.IndexOf(view);
            if (i >= 0)
                RemoveViewAt(i);
        }

        public virtual void RemoveViewAt(int index)
        {
            var child = children[index];
            bool attached = IsAttachedToWindow;
            if (child.FindFocus() != null)
                child.ClearFocus();
            children.RemoveAt(index);
            child.parent = null;
            if (attached)
                child.DispatchAttached(false);
            OnViewRemoved(child);
            RequestLayout();
        }

        public void RemoveViews(int start, int count)
        {
            for (int i = 0; i < count; i++)
                RemoveViewAt(start);
        }

        public virtual void RemoveAllViews()
        {
            while (children.Count > 0)
                RemoveViewAt(children.Count - 1);
        }

        /// <summary>
        /// In this stub the call goes through RemoveAllViews, so the removal requests a layout,
        /// unlike Android, where removeAllViewsInLayout removes the children without requesting
        /// one.
        /// </summary>
        public void RemoveAllViewsInLayout() => RemoveAllViews();

        public virtual void OnViewAdded(View child) { }
        public virtual void OnViewRemoved(View child) { }

        /// <summary>
        /// Here the base class already returns MarginLayoutParams, unlike Android's ViewGroup,
        /// which returns plain ViewGroup.LayoutParams and leaves margin-aware params to subclasses.
        /// </summary>
        public virtual LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new MarginLayoutParams(Context, attrs);
        protected virtual LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);

        protected abstract override void OnLayout(bool changed, int l, int t, int r, int b);

        internal bool IsAncestorOf(View v)
        {
            for (var p = v.parent; p != null; p = p.parent)
                if (p == this)
                    return true;
            return false;
        }

        internal bool FocusFirstChild()
        {
            foreach (var c in children)
                if (c.Visibility == ViewStates.Visible && c.RequestFocus())
                    return true;
            return false;
        }

        // The children the screen shows and a tap can reach; adapter views list their item views.
        internal virtual IEnumerable<View> VisibleChildren => children;

        internal override View FindViewTraversal(int id)
        {
            if (Id == id)
                return this;
            foreach (var c in children.ToList())
                if (c.FindViewTraversal(id) is View v)
                    return v;
            return null;
        }

        internal override View FindViewWithTagTraversal(Java.Lang.Object tag)
        {
            if (base.FindViewWithTagTraversal(tag) is View self)
                return self;
            foreach (var c in children.ToList())
                if (c.FindViewWithTagTraversal(tag) is View v)
                    return v;
            return null;
        }

        internal override void DispatchAttached(bool attached)
        {
            base.DispatchAttached(attached);
            foreach (var c in children.ToList())
                c.DispatchAttached(attached);
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int FillParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public LayoutParams(Context c, IAttributeSet attrs)
            {
                var a = attrs as XmlAttributeSet;
                // A missing layout_width or layout_height becomes WrapContent in this stub, unlike
                // Android, which throws when either attribute is absent.
                Width = a?.Size("layout_width") ?? WrapContent;
                Height = a?.Size("layout_height") ?? WrapContent;
            }

            public LayoutParams(LayoutParams source) : this(source.Width, source.Height) { }

            public int Width { get; set; }
            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }
            public MarginLayoutParams(LayoutParams source) : base(source)
            {
                if (source is MarginLayoutParams m)
                    SetMargins(m.LeftMargin, m.TopMargin, m.RightMargin, m.BottomMargin);
            }

            public MarginLayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
            {
                if (!(attrs is XmlAttributeSet a))
                    return;
                int m = (int)(a.Dimension("layout_margin") ?? 0);
                // Here each side-specific margin wins over layout_margin, and start and end map
                // straight to left and right (MarginStart and MarginEnd alias them too), unlike
                // Android, where a set layout_margin overrides all four sides and start and end
                // follow the layout direction.
                LeftMargin = (int)(a.Dimension("layout_marginLeft") ?? a.Dimension("layout_marginStart") ?? m);
                RightMargin = (int)(a.Dimension("layout_marginRight") ?? a.Dimension("layout_marginEnd") ?? m);
                TopMargin = (int)(a.Dimension("layout_marginTop") ?? m);
                BottomMargin = (int)(a.Dimension("layout_marginBottom") ?? m);
            }

            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }
            public int MarginStart { get => LeftMargin; set => LeftMargin = value; }
            public int MarginEnd { get => RightMargin; set => RightMargin = value; }

            public void SetMargins(int left, int top, int right, int bottom)
            {
                LeftMargin = left;
                TopMargin = top;
                RightMargin = right;
                BottomMargin = bottom;
            }
        }
    }

    public enum DescendantFocusability
    {
        BeforeDescendants = 0x20000, AfterDescendants = 0x40000, BlockDescendants = 0x60000,
    }

    public enum WindowFeatures
    {
        OptionsPanel = 0, NoTitle = 1, Progress = 2, LeftIcon = 3, RightIcon = 4, IndeterminateProgress = 5, ContextMenu = 6,
        CustomTitle = 7, ActionBar = 8, ActionBarOverlay = 9, ActionModeOverlay = 10,
    }

    [Flags]
    public enum WindowManagerFlags
    {
        DimBehind = 2, NotFocusable = 8, NotTouchModal = 32, KeepScreenOn = 128, LayoutNoLimits = 512, Fullscreen = 1024,
        ForceNotFullscreen = 2048, Secure = 8192, AltFocusableIm = 131072, TranslucentStatus = 67108864,
    }

    [Flags]
    public enum SoftInput
    {
        StateUnspecified = 0, StateUnchanged = 1, StateHidden = 2, StateAlwaysHidden = 3, StateVisible = 4, StateAlwaysVisible = 5,
        AdjustUnspecified = 0, AdjustResize = 16, AdjustPan = 32, AdjustNothing = 48,
    }

    public class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public WindowManagerLayoutParams() : base(MatchParent, MatchParent) { }
        public GravityFlags Gravity { get; set; }
        public float DimAmount { get; set; }
        public float Alpha { get; set; } = 1f;
        public int X { get; set; }
        public int Y { get; set; }
        public WindowManagerFlags Flags { get; set; }
        public SoftInput SoftInputMode { get; set; }
    }

    // A window: its decor view holds the content; activities, dialogs and popups each have one.
    public class Window : Java.Lang.Object
    {
        static bool traversalScheduled;
        internal readonly ViewGroup decor;
        internal readonly ViewGroup contentParent;
        internal View focused;
        internal bool Showing;
        internal IViewParent ParentOfDecor => null;
        internal readonly IBinder Token = new Android.OS.Binder();

        internal Window(Context context)
        {
            Context = context;
            decor = new Android.Widget.FrameLayout(context);
            decor.window = this;
            contentParent = new Android.Widget.FrameLayout(context) { Id = Android.Resource.Id.Content };
            decor.AddView(contentParent, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
        }

        public Context Context { get; }
        public View DecorView => decor;
        public View CurrentFocus => focused;
        public WindowManagerLayoutParams Attributes { get; set; } = new WindowManagerLayoutParams();
        public Drawable BackgroundDrawable { get; private set; }
        internal View Content => contentParent.ChildCount > 0 ? contentParent.GetChildAt(0) : null;

        public bool RequestFeature(WindowFeatures featureId)
        {
            if (Content != null)
                throw new Android.Util.AndroidRuntimeException("requestFeature() must be called before adding content");
            // The feature is ignored here, and true comes back whenever no content exists yet,
            // unlike Android, which applies the feature and returns whether it is supported.
            return true;
        }

        public void SetBackgroundDrawable(Drawable drawable) => BackgroundDrawable = drawable;
        public void SetBackgroundDrawableResource(int resId) => BackgroundDrawable = Drawable.FromResource(resId);
        public void SetLayout(int width, int height) { Attributes.Width = width; Attributes.Height = height; }
        public void SetGravity(GravityFlags gravity) => Attributes.Gravity = gravity;
        public void SetSoftInputMode(SoftInput mode) => Attributes.SoftInputMode = mode;
        public void AddFlags(WindowManagerFlags flags) => Attributes.Flags |= flags;
        public void ClearFlags(WindowManagerFlags flags) => Attributes.Flags &= ~flags;
        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) => Attributes.Flags = (Attributes.Flags & ~mask) | (flags & mask);
        /// <summary>
        /// This empty body drops the title, unlike Android, where the window takes it.
        /// </summary>
        public void SetTitle(string title) { }
        public View FindViewById(int id) => decor.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => (T)decor.FindViewById(id);

        public void SetContentView(int layoutResID)
        {
            contentParent.RemoveAllViews();
            LayoutInflater.From(Context).Inflate(layoutResID, contentParent, true);
        }

        public void SetContentView(View view) => SetContentView(view, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));

        public void SetContentView(View view, ViewGroup.LayoutParams @params)
        {
            contentParent.RemoveAllViews();
            contentParent.AddView(view, @params);
        }

        internal void Attach()
        {
            Showing = true;
            decor.DispatchAttached(true);
            ScheduleTraversal();
        }

        internal void Detach()
        {
            Showing = false;
            decor.DispatchAttached(false);
        }

        internal void SetFocus(View view)
        {
            if (focused == view)
                return;
            var old = focused;
            focused = view;
            old?.OnFocusChanged(false);
            view?.OnFocusChanged(true);
        }

        internal static void ResetTraversal() => traversalScheduled = false;

        // Android lays out after the current turn of the loop; here a traversal materialises adapter views and runs a measure pass.
        internal static void ScheduleTraversal()
        {
            var looper = Looper.MainLooper;
            if (traversalScheduled || looper == null)
                return;
            traversalScheduled = true;
            looper.Post(() =>
            {
                traversalScheduled = false;
                ActivityManager.Traverse();
            });
        }

        internal void Traverse()
        {
            if (!Showing)
                return;
            Traverse(decor, View.MeasureSpec.MakeMeasureSpec(Device.WidthPixels, MeasureSpecMode.AtMost));
        }

        static void Traverse(View v, int widthSpec)
        {
            if (v.Visibility == ViewStates.Gone)
                return;
            if (v is Android.Widget.AdapterView av)
                av.Materialize(false);
            int w = v.LayoutParameters?.Width ?? -1;
            int spec = w >= 0 ? View.MeasureSpec.MakeMeasureSpec(w, MeasureSpecMode.Exactly) : widthSpec;
            int h = v.LayoutParameters?.Height ?? -2;
            v.Measure(spec, h >= 0 ? View.MeasureSpec.MakeMeasureSpec(h, MeasureSpecMode.Exactly) : View.MeasureSpec.MakeMeasureSpec(Device.HeightPixels, MeasureSpecMode.AtMost));
            if (v is ViewGroup g)
                foreach (var c in g.VisibleChildren.ToList())
                    Traverse(c, spec);
        }
    }

    public class InflateException : Android.Util.AndroidRuntimeException
    {
        public InflateException(string message) : base(message) { }
        public InflateException(string message, Exception inner) : base(message, inner) { }
    }

    public class LayoutInflater : Java.Lang.Object
    {
        static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
        internal Android.Support.V4.App.FragmentManager FragmentHost;

        protected internal LayoutInflater(Context context) { Context = context; }

        public Context Context { get; }

        /// <summary>
        /// In this stub every call builds a new inflater, unlike Android, which returns the
        /// inflater that the context provides as a system service.
        /// </summary>
        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        public virtual LayoutInflater CloneInContext(Context newContext) => new LayoutInflater(newContext) { FragmentHost = FragmentHost };

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var element = Device.Resources.Xml(resource).Root;
            if (element.Name.LocalName == "merge")
            {
                if (root == null || !attachToRoot)
                    throw new InflateException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                InflateChildren(element, root);
                return root;
            }
            var attrs = new XmlAttributeSet(element);
            var view = CreateView(root, element, attrs);
            ViewGroup.LayoutParams lp = null;
            if (root != null)
            {
                lp = root.GenerateLayoutParams(attrs);
                if (!attachToRoot)
                    view.LayoutParameters = lp;
            }
            InflateChildrenOf(view, element);
            if (root != null && attachToRoot)
            {
                root.AddView(view, lp);
                return root;
            }
            return view;
        }

        void InflateChildrenOf(View view, XElement element)
        {
            if (element.Name.LocalName == "fragment")
                return;
            if (view is ViewGroup g)
                InflateChildren(element, g);
            view.FinishInflate();
        }

        void InflateChildren(XElement parentElement, ViewGroup parent)
        {
            foreach (var e in parentElement.Elements())
            {
                switch (e.Name.LocalName)
                {
                    case "requestFocus":
                        parent.RequestFocus();
                        continue;
                    // A tag element is skipped in this stub, unlike Android, which sets the keyed
                    // tag it describes on the enclosing view.
                    case "tag":
                        continue;
                    case "merge":
                        throw new InflateException("<merge /> must be the root element");
                    case "include":
                        Include(e, parent);
                        continue;
                }
                var attrs = new XmlAttributeSet(e);
                var view = CreateView(parent, e, attrs);
                var lp = parent.GenerateLayoutParams(attrs);
                InflateChildrenOf(view, e);
                // In this stub a child that already has a parent stays where it is, unlike
                // Android's inflater, which adds each inflated child to its parent.
                if (view.parent == null)
                    parent.AddView(view, lp);
            }
        }

        void Include(XElement include, ViewGroup parent)
        {
            int layout = Device.Resources.RefId((string)include.Attribute("layout"));
            if (layout == 0)
                throw new InflateException("You must specify a valid layout reference. The layout ID " + (string)include.Attribute("layout") + " is not valid.");
            var root = Device.Resources.Xml(layout).Root;
            if (root.Name.LocalName == "merge")
            {
                InflateChildren(root, parent);
                return;
            }
            var attrs = new XmlAttributeSet(root);
            var includeAttrs = new XmlAttributeSet(include);
            var view = CreateView(parent, root, attrs);
            var lp = includeAttrs.Android("layout_width") != null && includeAttrs.Android("layout_height") != null ? parent.GenerateLayoutParams(includeAttrs) : parent.GenerateLayoutParams(attrs);
            InflateChildrenOf(view, root);
            if (includeAttrs.Android("id") is string id)
                view.Id = Device.Resources.RefId(id);
            if (includeAttrs.Text("visibility") is string vis)
                view.Visibility = vis == "gone" ? ViewStates.Gone : vis == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
            parent.AddView(view, lp);
        }

        View CreateView(ViewGroup parent, XElement element, XmlAttributeSet attrs)
        {
            var name = element.Name.LocalName;
            if (name == "view")
                name = (string)element.Attribute("class");
            if (name == "fragment")
            {
                var host = FragmentHost ?? (Context as Android.Support.V4.App.FragmentActivity)?.SupportFragmentManager
                    ?? throw new InflateException(attrs.PositionDescription + ": Error inflating class fragment (no fragment host)");
                return host.OnCreateView(parent, Context, attrs);
            }
            var type = FindType(name) ?? throw new InflateException(attrs.PositionDescription + ": Error inflating class " + name, new Java.Lang.ClassNotFoundException("Didn't find class \"" + name + "\""));
            var ctor = type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) })
                ?? throw new InflateException(attrs.PositionDescription + ": Error inflating class " + name, new MissingMethodException(type.FullName + " has no (Context, IAttributeSet) constructor"));
            try
            {
                return (View)ctor.Invoke(new object[] { Context, attrs });
            }
            catch (TargetInvocationException e)
            {
                throw new InflateException(attrs.PositionDescription + ": Error inflating class " + name, e.InnerException);
            }
        }

        // Framework tags by short name; anything else by full class name, matched case-insensitively (Xamarin's lower-cased namespaces).
        internal static Type FindType(string name)
        {
            lock (typeCache)
            {
                if (typeCache.TryGetValue(name, out var cached))
                    return cached;
                var own = typeof(View).Assembly;
                Type found = null;
                if (!name.Contains('.'))
                    found = new[] { "Android.Widget.", "Android.Views.", "Android.Webkit." }.Select(p => own.GetType(p + name)).FirstOrDefault(t => t != null);
                else
                {
                    var assemblies = new List<Assembly> { own };
                    if (Device.AppAssembly != null)
                        assemblies.Add(Device.AppAssembly);
                    assemblies.AddRange(AppDomain.CurrentDomain.GetAssemblies());
                    foreach (var a in assemblies.Distinct())
                    {
                        if (a.IsDynamic)
                            continue;
                        found = a.GetType(name, false, true);
                        if (found != null)
                            break;
                    }
                }
                if (found != null)
                    typeCache[name] = found;
                return found;
            }
        }
    }
}

namespace Android.Util
{
    public class AndroidRuntimeException : Java.Lang.RuntimeException
    {
        public AndroidRuntimeException(string message) : base(message) { }
        public AndroidRuntimeException(string message, Exception inner) : base(message, inner) { }
    }
}

namespace Java.Lang
{
    /// <summary>
    /// In this stub the class derives straight from System.Exception, unlike Xamarin.Android, where
    /// it descends from Java.Lang.Exception, so a catch of Java.Lang.Exception does not catch it
    /// here.
    /// </summary>
    public class ClassNotFoundException : Exception
    {
        public ClassNotFoundException(string message) : base(message) { }
    }
}
