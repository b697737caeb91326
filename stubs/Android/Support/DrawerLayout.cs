// Stand-in for Android Support v4 DrawerLayout: a content view plus drawers that open and close without motion.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Host;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Support.V4.Widget
{
    public class DrawerLayout : ViewGroup
    {
        public const int LockModeUnlocked = 0;
        public const int LockModeLockedClosed = 1;
        public const int LockModeLockedOpen = 2;

        readonly HashSet<View> open = new HashSet<View>();
        readonly List<IDrawerListener> listeners = new List<IDrawerListener>();

        public DrawerLayout(Context context) : base(context) { }
        public DrawerLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public DrawerLayout(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        protected DrawerLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<DrawerOpenedEventArgs> DrawerOpened;
        public event EventHandler<DrawerClosedEventArgs> DrawerClosed;

        public void SetDrawerListener(IDrawerListener listener)
        {
            listeners.Clear();
            if (listener != null)
                listeners.Add(listener);
        }

        /// <summary>
        /// A null listener is added to the list here; Android ignores it.
        /// </summary>
        public void AddDrawerListener(IDrawerListener listener) => listeners.Add(listener);
        public void RemoveDrawerListener(IDrawerListener listener) => listeners.Remove(listener);
        /// <summary>
        /// Lock mode is ignored here, where Android uses it to keep the user from swiping a drawer
        /// open or closed; shadow and scrim, which Android draws, are ignored as well.
        /// </summary>
        public void SetDrawerLockMode(int lockMode) { }
        public void SetDrawerShadow(int resId, int gravity) { }
        public void SetScrimColor(int color) { }

        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);
        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent);
        /// <summary>
        /// Children are not positioned here, unlike Android's DrawerLayout, which lays out the
        /// content and places drawers at their edges.
        /// </summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b) { }

        internal static bool IsDrawer(View child)
        {
            int g = (int)((child.LayoutParameters as LayoutParams)?.Gravity ?? 0);
            return (g & 7) == 3 || (g & 7) == 5 || (g & 0x800000) != 0;
        }

        View FindDrawer(int gravity)
        {
            int side = gravity & 7;
            return children.FirstOrDefault(c => IsDrawer(c) && ((int)((LayoutParams)c.LayoutParameters).Gravity & 7) == side);
        }

        void Check(View drawer)
        {
            if (!IsDrawer(drawer))
                throw new Java.Lang.IllegalArgumentException("View " + drawer + " is not a sliding drawer");
        }

        public bool IsDrawerOpen(View drawer)
        {
            Check(drawer);
            return open.Contains(drawer);
        }

        public bool IsDrawerOpen(int drawerGravity) => FindDrawer(drawerGravity) is View d && open.Contains(d);
        public bool IsDrawerVisible(View drawer) => IsDrawerOpen(drawer);

        // No motion: the drawer is open at once, and the opened callbacks follow on the next turn of the loop.
        public void OpenDrawer(View drawer)
        {
            Check(drawer);
            if (!open.Add(drawer))
                return;
            // OnDrawerSlide and OnDrawerStateChanged are never called here, while Android reports
            // both as the drawer moves.
            Looper.MainLooper.Post(() =>
            {
                if (!open.Contains(drawer))
                    return;
                foreach (var l in listeners.ToList())
                    l.OnDrawerOpened(drawer);
                DrawerOpened?.Invoke(this, new DrawerOpenedEventArgs(drawer));
            });
        }

        public void CloseDrawer(View drawer)
        {
            Check(drawer);
            if (!open.Remove(drawer))
                return;
            Looper.MainLooper.Post(() =>
            {
                if (open.Contains(drawer))
                    return;
                foreach (var l in listeners.ToList())
                    l.OnDrawerClosed(drawer);
                DrawerClosed?.Invoke(this, new DrawerClosedEventArgs(drawer));
            });
        }

        public void OpenDrawer(int gravity)
        {
            var d = FindDrawer(gravity) ?? throw new Java.Lang.IllegalArgumentException("No drawer view found with gravity " + gravity);
            OpenDrawer(d);
        }

        public void CloseDrawer(int gravity)
        {
            var d = FindDrawer(gravity) ?? throw new Java.Lang.IllegalArgumentException("No drawer view found with gravity " + gravity);
            CloseDrawer(d);
        }

        public void CloseDrawers()
        {
            foreach (var d in open.ToList())
                CloseDrawer(d);
        }

        // Closed drawers are off screen.
        internal override IEnumerable<View> VisibleChildren => children.Where(c => !IsDrawer(c) || open.Contains(c));

        public interface IDrawerListener : IJavaObject
        {
            void OnDrawerClosed(View drawerView);
            void OnDrawerOpened(View drawerView);
            void OnDrawerSlide(View drawerView, float slideOffset);
            void OnDrawerStateChanged(int newState);
        }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, int gravity) : base(width, height) { Gravity = (GravityFlags)gravity; }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
            {
                Gravity = Android.Widget.Gravity.Parse((attrs as XmlAttributeSet)?.Text("layout_gravity"));
            }

            public GravityFlags Gravity { get; set; }
        }

        public class DrawerOpenedEventArgs : EventArgs
        {
            public DrawerOpenedEventArgs(View drawerView) { DrawerView = drawerView; }
            public View DrawerView { get; }
        }

        public class DrawerClosedEventArgs : EventArgs
        {
            public DrawerClosedEventArgs(View drawerView) { DrawerView = drawerView; }
            public View DrawerView { get; }
        }
    }
}
