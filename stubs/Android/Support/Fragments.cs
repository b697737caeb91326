// Stand-in for Android Support v4 fragments: Fragment, FragmentActivity, FragmentManager and FragmentTransaction with the back stack.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Host;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Support.V4.App
{
    public class Fragment : Java.Lang.Object
    {
        internal const int Initializing = 0, Created = 1, ActivityCreated = 2, Started = 3, Resumed = 4;
        internal int state, index = -1, containerId;
        internal bool added, removing, hidden, detached, fromLayout, inLayout, superCalled;
        internal int backStackNesting;
        internal FragmentActivity host;
        internal FragmentManager manager, child;
        internal Fragment parent;
        internal ViewGroup container;
        Bundle arguments;

        public Fragment() { }
        protected Fragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public static Fragment Instantiate(Context context, string fname) => Instantiate(context, fname, null);

        public static Fragment Instantiate(Context context, string fname, Bundle args)
        {
            var type = LayoutInflater.FindType(fname) ?? throw new InstantiationException("Unable to instantiate fragment " + fname + ": make sure class name exists, is public, and has an empty constructor that is public");
            var f = (Fragment)Activator.CreateInstance(type);
            if (args != null)
                f.Arguments = args;
            return f;
        }

        public FragmentActivity Activity => host;
        public Context Context => host;
        public Android.Views.View View { get; internal set; }
        public int Id { get; internal set; }
        public string Tag { get; internal set; }
        public bool IsAdded => host != null && added;
        public bool IsHidden => hidden;
        public bool IsDetached => detached;
        public bool IsRemoving => removing;
        public bool IsInLayout => inLayout;
        public bool IsResumed => state >= Resumed;
        public bool IsVisible => IsAdded && !hidden && View != null && View.IsAttachedToWindow && View.Visibility == ViewStates.Visible;
        public bool RetainInstance { get; set; }
        public bool HasOptionsMenu { get; private set; }
        public bool UserVisibleHint { get; set; } = true;
        public Fragment ParentFragment => parent;
        public Fragment TargetFragment { get; private set; }
        public int TargetRequestCode { get; private set; }
        public FragmentManager FragmentManager => manager;

        public Bundle Arguments
        {
            get => arguments;
            set
            {
                if (index >= 0 && manager != null && manager.StateSaved)
                    throw new Java.Lang.IllegalStateException("Fragment already active and state has been saved");
                arguments = value;
            }
        }

        public FragmentManager ChildFragmentManager
        {
            get
            {
                if (child == null)
                {
                    child = new FragmentManager(host, this);
                    child.MoveAll(state);
                }
                return child;
            }
        }

        public Resources Resources => host?.Resources ?? throw new Java.Lang.IllegalStateException("Fragment " + this + " not attached to Activity");
        public string GetString(int resId) => Resources.GetString(resId);
        public string GetString(int resId, params Java.Lang.Object[] formatArgs) => Resources.GetString(resId, formatArgs);
        /// <summary>
        /// Returns the plain string from GetString in this stub, whereas the support library's
        /// getText returns the resource's styled text.
        /// </summary>
        public string GetText(int resId) => Resources.GetString(resId);
        /// <summary>
        /// Only stores the flag in this stub, whereas the support library also invalidates the
        /// options menu when the fragment is added and not hidden.
        /// </summary>
        public void SetHasOptionsMenu(bool hasMenu) => HasOptionsMenu = hasMenu;
        /// <summary>
        /// Ignores its argument in this stub, whereas the support library records menu visibility
        /// and can invalidate the options menu when it changes.
        /// </summary>
        public void SetMenuVisibility(bool menuVisible) { }
        public void SetTargetFragment(Fragment fragment, int requestCode)
        {
            TargetFragment = fragment;
            TargetRequestCode = requestCode;
        }

        public void StartActivity(Intent intent)
        {
            if (host == null)
                throw new Java.Lang.IllegalStateException("Fragment " + this + " not attached to Activity");
            host.StartActivity(intent);
        }

        public void StartActivityForResult(Intent intent, int requestCode)
        {
            if (host == null)
                throw new Java.Lang.IllegalStateException("Fragment " + this + " not attached to Activity");
            host.StartActivityFromFragment(this, intent, requestCode);
        }

        public virtual void OnAttach(Context context)
        {
            superCalled = true;
            if (context is Android.App.Activity a)
            {
                superCalled = false;
                OnAttach(a);
            }
        }

        public virtual void OnAttach(Android.App.Activity activity) => superCalled = true;
        public virtual void OnInflate(Context context, IAttributeSet attrs, Bundle savedInstanceState) => superCalled = true;
        public virtual void OnCreate(Bundle savedInstanceState) => superCalled = true;
        public virtual Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnViewCreated(Android.Views.View view, Bundle savedInstanceState) { }
        public virtual void OnActivityCreated(Bundle savedInstanceState) => superCalled = true;
        public virtual void OnViewStateRestored(Bundle savedInstanceState) => superCalled = true;
        public virtual void OnStart() => superCalled = true;
        public virtual void OnResume() => superCalled = true;
        public virtual void OnPause() => superCalled = true;
        public virtual void OnStop() => superCalled = true;
        public virtual void OnDestroyView() => superCalled = true;
        public virtual void OnDestroy() => superCalled = true;
        public virtual void OnDetach() => superCalled = true;
        public virtual void OnHiddenChanged(bool hidden) { }
        /// <summary>
        /// Nothing in this stub calls it or keeps its bundle, whereas the support library saves
        /// each fragment's state this way and hands it back on recreation.
        /// </summary>
        public virtual void OnSaveInstanceState(Bundle outState) { }
        public virtual void OnActivityResult(int requestCode, int resultCode, Intent data) { }
        /// <summary>
        /// Nothing in this stub calls this or OnLowMemory, whereas the support library's
        /// FragmentActivity forwards configuration changes and low-memory calls to its fragments.
        /// </summary>
        public virtual void OnConfigurationChanged(Configuration newConfig) => superCalled = true;
        public virtual void OnLowMemory() => superCalled = true;

        internal void Step(string name, Action call)
        {
            superCalled = false;
            call();
            if (!superCalled)
                throw new SuperNotCalledException("Fragment " + this + " did not call through to super.on" + name + "()");
        }

        internal LayoutInflater Inflater => new LayoutInflater(host) { FragmentHost = ChildFragmentManager };

        public override string ToString() => GetType().Name + "{" + (index >= 0 ? "#" + index : "") + (Id != 0 ? " id=0x" + Id.ToString("x") : "") + (Tag != null ? " " + Tag : "") + "}";
    }

    public class InstantiationException : Java.Lang.RuntimeException
    {
        public InstantiationException(string message) : base(message) { }
    }

    public class FragmentActivity : Android.App.Activity
    {
        FragmentManager fragments;
        bool activityCreated;

        public FragmentActivity() { }
        protected FragmentActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public FragmentManager SupportFragmentManager => fragments ??= new FragmentManager(this, null);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SupportFragmentManager.MoveAll(Fragment.Created);
        }

        protected override void OnStart()
        {
            base.OnStart();
            if (!activityCreated)
            {
                activityCreated = true;
                SupportFragmentManager.MoveAll(Fragment.ActivityCreated);
            }
            SupportFragmentManager.ExecutePendingTransactions();
            SupportFragmentManager.MoveAll(Fragment.Started);
        }

        protected override void OnPostResume()
        {
            base.OnPostResume();
            SupportFragmentManager.MoveAll(Fragment.Resumed);
            SupportFragmentManager.ExecutePendingTransactions();
        }

        protected override void OnPause()
        {
            base.OnPause();
            SupportFragmentManager.MoveAll(Fragment.Started);
        }

        protected override void OnStop()
        {
            base.OnStop();
            SupportFragmentManager.MoveAll(Fragment.ActivityCreated);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            SupportFragmentManager.ExecutePendingTransactions();
            SupportFragmentManager.MoveAll(Fragment.Initializing);
            SupportFragmentManager.Destroyed = true;
        }

        public override void OnBackPressed()
        {
            if (!SupportFragmentManager.PopBackStackImmediate())
                base.OnBackPressed();
        }

        public virtual void OnAttachFragment(Fragment fragment) { }

        // The fragment's index rides in the upper 16 bits of the request code, as the support library does.
        public void StartActivityFromFragment(Fragment fragment, Intent intent, int requestCode)
        {
            if (requestCode == -1)
            {
                StartActivityForResult(intent, -1);
                return;
            }
            if ((requestCode & unchecked((int)0xffff0000)) != 0)
                throw new Java.Lang.IllegalArgumentException("Can only use lower 16 bits for requestCode");
            StartActivityForResult(intent, ((fragment.index + 1) << 16) + (requestCode & 0xffff));
        }

        protected override void OnActivityResult(int requestCode, Android.App.Result resultCode, Intent data)
        {
            int who = requestCode >> 16;
            if (who == 0)
            {
                base.OnActivityResult(requestCode, resultCode, data);
                return;
            }
            var fragment = SupportFragmentManager.Active(who - 1);
            if (fragment == null)
                Log.W("FragmentActivity", "Activity result no fragment exists for index: 0x" + requestCode.ToString("x"));
            else
                fragment.OnActivityResult(requestCode & 0xffff, (int)resultCode, data);
        }
    }

    public class FragmentManager : Java.Lang.Object
    {
        public const int PopBackStackInclusive = 1;

        readonly FragmentActivity host;
        readonly Fragment parent;
        readonly List<Fragment> active = new List<Fragment>();
        internal readonly List<Fragment> added = new List<Fragment>();
        readonly List<BackStackRecord> backStack = new List<BackStackRecord>();
        readonly List<Action> pending = new List<Action>();
        readonly List<IOnBackStackChangedListener> listeners = new List<IOnBackStackChangedListener>();
        int curState;
        bool executing, scheduled;

        internal FragmentManager(FragmentActivity host, Fragment parent)
        {
            this.host = host;
            this.parent = parent;
        }

        internal bool Destroyed { get; set; }
        internal int CurState => curState;
        public bool IsDestroyed => Destroyed;
        internal bool StateSaved => host != null && host.StateSaved;
        public int BackStackEntryCount => backStack.Count;
        public IBackStackEntry GetBackStackEntryAt(int index) => backStack[index];
        public IList<Fragment> Fragments => active.Where(f => f != null).ToList();
        public event EventHandler BackStackChanged;

        public FragmentTransaction BeginTransaction() => new BackStackRecord(this);
        public void AddOnBackStackChangedListener(IOnBackStackChangedListener listener) => listeners.Add(listener);
        public void RemoveOnBackStackChangedListener(IOnBackStackChangedListener listener) => listeners.Remove(listener);

        internal Fragment Active(int i) => i >= 0 && i < active.Count ? active[i] : null;

        public Fragment FindFragmentById(int id) =>
            added.LastOrDefault(f => f.Id == id) ?? active.LastOrDefault(f => f != null && f.Id == id);

        public Fragment FindFragmentByTag(string tag) =>
            tag == null ? null : added.LastOrDefault(f => f.Tag == tag) ?? active.LastOrDefault(f => f != null && f.Tag == tag);

        internal void Enqueue(Action action, bool allowStateLoss)
        {
            if (!allowStateLoss && StateSaved)
                throw new Java.Lang.IllegalStateException("Can not perform this action after onSaveInstanceState");
            if (Destroyed || host == null)
                throw new Java.Lang.IllegalStateException("Activity has been destroyed");
            pending.Add(action);
            if (!scheduled)
            {
                scheduled = true;
                Looper.MainLooper.Post(() => ExecutePendingTransactions());
            }
        }

        public bool ExecutePendingTransactions()
        {
            scheduled = false;
            if (executing)
                throw new Java.Lang.IllegalStateException("Recursive entry to executePendingTransactions");
            bool did = false;
            while (pending.Count > 0)
            {
                var batch = pending.ToList();
                pending.Clear();
                executing = true;
                try
                {
                    foreach (var a in batch)
                        a();
                }
                finally
                {
                    executing = false;
                }
                did = true;
            }
            return did;
        }

        public void PopBackStack() => Enqueue(() => PopInternal(null, -1, 0), false);
        public void PopBackStack(string name, int flags) => Enqueue(() => PopInternal(name, -1, flags), false);
        public void PopBackStack(int id, int flags) => Enqueue(() => PopInternal(null, id, flags), false);

        public bool PopBackStackImmediate()
        {
            ExecutePendingTransactions();
            return PopInternal(null, -1, 0);
        }

        public bool PopBackStackImmediate(string name, int flags)
        {
            ExecutePendingTransactions();
            return PopInternal(name, -1, flags);
        }

        bool PopInternal(string name, int id, int flags)
        {
            if (backStack.Count == 0)
                return false;
            int target = backStack.Count - 1;
            if (name != null || id >= 0)
            {
                target = backStack.FindLastIndex(r => name != null ? r.Name == name : r.Id == id);
                if (target < 0)
                    return false;
                if ((flags & PopBackStackInclusive) == 0)
                    target++;
                if (target >= backStack.Count)
                    return false;
            }
            for (int i = backStack.Count - 1; i >= target; i--)
            {
                var record = backStack[i];
                backStack.RemoveAt(i);
                record.PopFromBackStack();
            }
            MoveAll(curState);
            ReportBackStackChanged();
            return true;
        }

        internal void ReportBackStackChanged()
        {
            foreach (var l in listeners.ToList())
                l.OnBackStackChanged();
            BackStackChanged?.Invoke(this, EventArgs.Empty);
        }

        internal int AddToBackStack(BackStackRecord record)
        {
            backStack.Add(record);
            return backStack.Count - 1;
        }

        void MakeActive(Fragment f)
        {
            if (f.index >= 0)
                return;
            int free = active.IndexOf(null);
            if (free < 0)
            {
                free = active.Count;
                active.Add(f);
            }
            else
                active[free] = f;
            f.index = free;
        }

        void MakeInactive(Fragment f)
        {
            if (f.index < 0)
                return;
            active[f.index] = null;
            f.index = -1;
            f.manager = null;
            f.host = null;
            f.parent = null;
            f.child = null;
            f.added = f.removing = false;
        }

        internal void AddFragment(Fragment f, bool moveNow)
        {
            MakeActive(f);
            if (f.detached)
                return;
            if (added.Contains(f))
                throw new Java.Lang.IllegalStateException("Fragment already added: " + f);
            added.Add(f);
            f.added = true;
            f.removing = false;
            if (moveNow)
                MoveToState(f, curState);
        }

        internal void RemoveFragment(Fragment f)
        {
            bool inactive = f.backStackNesting <= 0;
            if (f.detached && !inactive)
                return;
            added.Remove(f);
            f.added = false;
            f.removing = true;
            MoveToState(f, inactive ? Fragment.Initializing : Fragment.Created);
        }

        internal void ShowFragment(Fragment f, bool show)
        {
            if (f.hidden != show)
                return;
            f.hidden = !show;
            if (f.View != null)
                f.View.Visibility = show ? ViewStates.Visible : ViewStates.Gone;
            f.OnHiddenChanged(!show);
        }

        internal void MoveAll(int newState)
        {
            if (host == null && newState > 0)
                return;
            curState = newState;
            foreach (var f in active.ToList())
                if (f != null)
                    MoveToState(f, newState);
        }

        ViewGroup FindContainer(Fragment f)
        {
            if (f.containerId == 0)
                return null;
            var v = parent != null ? parent.View?.FindViewById(f.containerId) : host.FindViewById(f.containerId);
            if (v == null)
                throw new Java.Lang.IllegalArgumentException("No view found for id 0x" + f.containerId.ToString("x") + " (" + Device.Resources.IdName(f.containerId) + ") for fragment " + f);
            return (ViewGroup)v;
        }

        // Walks a fragment through its lifecycle one step at a time, as the support library does.
        internal void MoveToState(Fragment f, int newState)
        {
            if ((!f.added || f.detached) && newState > Fragment.Created)
                newState = Fragment.Created;
            if (f.removing && newState > f.state)
                newState = f.state;
            while (f.state < newState)
            {
                switch (f.state)
                {
                    case Fragment.Initializing:
                        if (f.fromLayout && !f.inLayout)
                            return;
                        f.host = host;
                        f.manager = this;
                        f.parent = parent;
                        // Every lifecycle call in this stub gets a null bundle, so saved state is
                        // never restored, whereas the support library passes the fragment's saved
                        // state after recreation.
                        f.Step("Attach", () => f.OnAttach(host));
                        if (parent == null)
                            host.OnAttachFragment(f);
                        f.Step("Create", () => f.OnCreate(null));
                        f.state = Fragment.Created;
                        f.child?.MoveAll(Fragment.Created);
                        if (f.fromLayout)
                            CreateView(f, null);
                        break;
                    case Fragment.Created:
                        if (!f.fromLayout)
                            CreateView(f, FindContainer(f));
                        f.Step("ActivityCreated", () => f.OnActivityCreated(null));
                        if (f.View != null)
                            f.Step("ViewStateRestored", () => f.OnViewStateRestored(null));
                        f.state = Fragment.ActivityCreated;
                        f.child?.MoveAll(Fragment.ActivityCreated);
                        break;
                    case Fragment.ActivityCreated:
                        f.Step("Start", f.OnStart);
                        f.state = Fragment.Started;
                        f.child?.MoveAll(Fragment.Started);
                        break;
                    case Fragment.Started:
                        f.Step("Resume", f.OnResume);
                        f.state = Fragment.Resumed;
                        f.child?.MoveAll(Fragment.Resumed);
                        break;
                }
            }
            while (f.state > newState)
            {
                switch (f.state)
                {
                    case Fragment.Resumed:
                        f.child?.MoveAll(Fragment.Started);
                        f.Step("Pause", f.OnPause);
                        f.state = Fragment.Started;
                        break;
                    case Fragment.Started:
                        f.child?.MoveAll(Fragment.ActivityCreated);
                        f.Step("Stop", f.OnStop);
                        f.state = Fragment.ActivityCreated;
                        break;
                    case Fragment.ActivityCreated:
                        f.child?.MoveAll(Fragment.Created);
                        f.Step("DestroyView", f.OnDestroyView);
                        if (f.View != null && f.container != null && f.View.parent == f.container)
                            f.container.RemoveView(f.View);
                        f.View = null;
                        f.container = null;
                        f.inLayout = false;
                        f.state = Fragment.Created;
                        break;
                    case Fragment.Created:
                        f.child?.MoveAll(Fragment.Initializing);
                        // In this stub any retained fragment skips OnDestroy whenever it leaves
                        // the Created state, whereas the support library skips it only while the
                        // instance is kept across a configuration change.
                        if (!f.RetainInstance)
                            f.Step("Destroy", f.OnDestroy);
                        f.Step("Detach", f.OnDetach);
                        f.state = Fragment.Initializing;
                        if (f.backStackNesting <= 0 || !f.removing)
                            MakeInactive(f);
                        else
                        {
                            f.host = null;
                            f.manager = null;
                        }
                        break;
                }
            }
        }

        void CreateView(Fragment f, ViewGroup container)
        {
            f.container = container;
            f.View = f.OnCreateView(f.Inflater, container, null);
            if (f.View == null)
                return;
            if (container != null)
                container.AddView(f.View);
            if (f.hidden)
                f.View.Visibility = ViewStates.Gone;
            f.OnViewCreated(f.View, null);
        }

        // The <fragment> tag of a layout: the fragment is created now and its view takes the tag's place.
        internal Android.Views.View OnCreateView(ViewGroup parentView, Context context, XmlAttributeSet attrs)
        {
            var fname = (string)attrs.Element.Attribute("class") ?? attrs.Android("name");
            int id = attrs.Android("id") is string idText ? Device.Resources.RefId(idText) : 0;
            var tag = attrs.Android("tag");
            int containerId = parentView?.Id ?? 0;
            if (containerId == Android.Views.View.NoId)
                containerId = 0;
            if (containerId == 0 && id == 0 && tag == null)
                throw new Java.Lang.IllegalArgumentException(attrs.PositionDescription + ": Must specify unique android:id, android:tag, or have a parent with an id for " + fname);
            var f = id != 0 ? FindFragmentById(id) : null;
            f ??= tag != null ? FindFragmentByTag(tag) : null;
            if (f == null)
            {
                f = Fragment.Instantiate(context, fname);
                f.fromLayout = true;
                f.Id = id != 0 ? id : containerId;
                f.containerId = containerId;
                f.Tag = tag;
                f.inLayout = true;
                f.host = host;
                f.Step("Inflate", () => f.OnInflate(host, attrs, null));
                AddFragment(f, false);
            }
            else if (f.inLayout)
                throw new Java.Lang.IllegalArgumentException(attrs.PositionDescription + ": Duplicate id 0x" + id.ToString("x") + ", tag " + tag + ", or parent id 0x" + containerId.ToString("x") + " with another fragment for " + fname);
            else
                f.inLayout = true;
            MoveToState(f, Math.Max(curState, Fragment.Created));
            if (f.View == null)
                throw new Java.Lang.IllegalStateException("Fragment " + fname + " did not create a view.");
            if (id != 0)
                f.View.Id = id;
            if (f.View.Tag == null && tag != null)
                f.View.Tag = tag;
            return f.View;
        }

        public interface IBackStackEntry : IJavaObject
        {
            int Id { get; }
            string Name { get; }
        }

        public interface IOnBackStackChangedListener : IJavaObject
        {
            void OnBackStackChanged();
        }
    }

    public abstract class FragmentTransaction : Java.Lang.Object
    {
        public const int TransitNone = 0;
        public const int TransitFragmentOpen = 4097;
        public const int TransitFragmentClose = 8194;
        public const int TransitFragmentFade = 4099;

        public abstract FragmentTransaction Add(Fragment fragment, string tag);
        public abstract FragmentTransaction Add(int containerViewId, Fragment fragment);
        public abstract FragmentTransaction Add(int containerViewId, Fragment fragment, string tag);
        public abstract FragmentTransaction Replace(int containerViewId, Fragment fragment);
        public abstract FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag);
        public abstract FragmentTransaction Remove(Fragment fragment);
        public abstract FragmentTransaction Show(Fragment fragment);
        public abstract FragmentTransaction Hide(Fragment fragment);
        public abstract FragmentTransaction Attach(Fragment fragment);
        public abstract FragmentTransaction Detach(Fragment fragment);
        public abstract FragmentTransaction AddToBackStack(string name);
        public abstract FragmentTransaction DisallowAddToBackStack();
        public abstract FragmentTransaction SetTransition(int transit);
        public abstract FragmentTransaction SetCustomAnimations(int enter, int exit);
        public abstract FragmentTransaction SetCustomAnimations(int enter, int exit, int popEnter, int popExit);
        public abstract bool IsEmpty { get; }
        public abstract int Commit();
        public abstract int CommitAllowingStateLoss();
        public abstract void CommitNow();
    }

    internal sealed class BackStackRecord : FragmentTransaction, FragmentManager.IBackStackEntry
    {
        enum Cmd { Add, Replace, Remove, Hide, Show, Detach, Attach }

        sealed class Op
        {
            public Cmd Cmd;
            public Fragment Fragment;
            public List<Fragment> Removed;
        }

        readonly FragmentManager manager;
        readonly List<Op> ops = new List<Op>();
        bool addToBackStack, committed, allowBackStack = true;

        internal BackStackRecord(FragmentManager manager) { this.manager = manager; }

        public int Id { get; private set; } = -1;
        public string Name { get; private set; }
        public override bool IsEmpty => ops.Count == 0;

        FragmentTransaction Do(Cmd cmd, Fragment f, int containerId = 0, string tag = null)
        {
            if (f == null)
                throw new Java.Lang.NullPointerException("fragment == null");
            if (cmd == Cmd.Add || cmd == Cmd.Replace)
            {
                if (tag != null)
                {
                    if (f.Tag != null && f.Tag != tag)
                        throw new Java.Lang.IllegalStateException("Can't change tag of fragment " + f + ": was " + f.Tag + " now " + tag);
                    f.Tag = tag;
                }
                if (containerId != 0)
                {
                    if (f.containerId != 0 && f.containerId != containerId)
                        throw new Java.Lang.IllegalStateException("Can't change container ID of fragment " + f + ": was " + f.containerId + " now " + containerId);
                    f.containerId = containerId;
                    f.Id = containerId;
                }
            }
            ops.Add(new Op { Cmd = cmd, Fragment = f });
            return this;
        }

        public override FragmentTransaction Add(Fragment fragment, string tag) => Do(Cmd.Add, fragment, 0, tag);
        public override FragmentTransaction Add(int containerViewId, Fragment fragment) => Do(Cmd.Add, fragment, containerViewId);
        public override FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) => Do(Cmd.Add, fragment, containerViewId, tag);
        public override FragmentTransaction Replace(int containerViewId, Fragment fragment) => Replace(containerViewId, fragment, null);
        public override FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag)
        {
            if (containerViewId == 0)
                throw new Java.Lang.IllegalArgumentException("Must use non-zero containerViewId");
            return Do(Cmd.Replace, fragment, containerViewId, tag);
        }

        public override FragmentTransaction Remove(Fragment fragment) => Do(Cmd.Remove, fragment);
        public override FragmentTransaction Show(Fragment fragment) => Do(Cmd.Show, fragment);
        public override FragmentTransaction Hide(Fragment fragment) => Do(Cmd.Hide, fragment);
        public override FragmentTransaction Attach(Fragment fragment) => Do(Cmd.Attach, fragment);
        public override FragmentTransaction Detach(Fragment fragment) => Do(Cmd.Detach, fragment);

        public override FragmentTransaction AddToBackStack(string name)
        {
            if (!allowBackStack)
                throw new Java.Lang.IllegalStateException("This FragmentTransaction is not allowed to be added to the back stack.");
            addToBackStack = true;
            Name = name;
            return this;
        }

        public override FragmentTransaction DisallowAddToBackStack()
        {
            allowBackStack = false;
            return this;
        }

        /// <summary>
        /// This and both SetCustomAnimations overloads ignore their arguments in this stub, whereas
        /// the support library stores the transition and animations and plays them when the
        /// transaction runs or is popped.
        /// </summary>
        public override FragmentTransaction SetTransition(int transit) => this;
        public override FragmentTransaction SetCustomAnimations(int enter, int exit) => this;
        public override FragmentTransaction SetCustomAnimations(int enter, int exit, int popEnter, int popExit) => this;

        public override int Commit() => CommitInternal(false);
        public override int CommitAllowingStateLoss() => CommitInternal(true);

        public override void CommitNow()
        {
            // Unlike the support library, this stub does not throw when the host's state has
            // already been saved, and does not reject a second commit. It also leaves later
            // AddToBackStack calls allowed.
            if (addToBackStack)
                throw new Java.Lang.IllegalStateException("This transaction is already being added to the back stack");
            committed = true;
            Run();
        }

        int CommitInternal(bool allowStateLoss)
        {
            if (committed)
                throw new Java.Lang.IllegalStateException("commit already called");
            committed = true;
            Id = addToBackStack ? manager.BackStackEntryCount : -1;
            manager.Enqueue(Run, allowStateLoss);
            return Id;
        }

        void Nest(int by)
        {
            foreach (var op in ops)
            {
                op.Fragment.backStackNesting += by;
                if (op.Removed != null)
                    foreach (var r in op.Removed)
                        r.backStackNesting += by;
            }
        }

        void Run()
        {
            if (addToBackStack)
                Nest(1);
            foreach (var op in ops)
            {
                var f = op.Fragment;
                switch (op.Cmd)
                {
                    case Cmd.Add:
                        manager.AddFragment(f, false);
                        break;
                    case Cmd.Replace:
                        op.Removed = new List<Fragment>();
                        foreach (var old in manager.added.Where(a => a.containerId == f.containerId && a != f).ToList())
                        {
                            op.Removed.Add(old);
                            if (addToBackStack)
                                old.backStackNesting++;
                            manager.RemoveFragment(old);
                        }
                        if (!manager.added.Contains(f))
                            manager.AddFragment(f, false);
                        break;
                    case Cmd.Remove:
                        manager.RemoveFragment(f);
                        break;
                    case Cmd.Hide:
                        manager.ShowFragment(f, false);
                        break;
                    case Cmd.Show:
                        manager.ShowFragment(f, true);
                        break;
                    case Cmd.Detach:
                        f.detached = true;
                        if (f.added)
                        {
                            manager.added.Remove(f);
                            f.added = false;
                        }
                        break;
                    case Cmd.Attach:
                        f.detached = false;
                        if (!f.added)
                            manager.AddFragment(f, false);
                        break;
                }
            }
            manager.MoveAll(manager.CurState);
            if (addToBackStack)
            {
                manager.AddToBackStack(this);
                manager.ReportBackStackChanged();
            }
        }

        internal void PopFromBackStack()
        {
            for (int i = ops.Count - 1; i >= 0; i--)
            {
                var op = ops[i];
                var f = op.Fragment;
                switch (op.Cmd)
                {
                    case Cmd.Add:
                        f.backStackNesting--;
                        manager.RemoveFragment(f);
                        break;
                    case Cmd.Replace:
                        f.backStackNesting--;
                        manager.RemoveFragment(f);
                        foreach (var old in op.Removed)
                        {
                            old.backStackNesting--;
                            manager.AddFragment(old, false);
                        }
                        break;
                    case Cmd.Remove:
                        f.backStackNesting--;
                        manager.AddFragment(f, false);
                        break;
                    case Cmd.Hide:
                        f.backStackNesting--;
                        manager.ShowFragment(f, true);
                        break;
                    case Cmd.Show:
                        f.backStackNesting--;
                        manager.ShowFragment(f, false);
                        break;
                    case Cmd.Detach:
                        f.backStackNesting--;
                        f.detached = false;
                        if (!f.added)
                            manager.AddFragment(f, false);
                        break;
                    case Cmd.Attach:
                        f.backStackNesting--;
                        f.detached = true;
                        manager.added.Remove(f);
                        f.added = false;
                        break;
                }
            }
        }
    }
}
