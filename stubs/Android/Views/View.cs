// Stand-in for Android.Views.View: the view tree node with its attributes from layout XML, events, focus, touch and posting to the UI loop.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Host;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views.Animations;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0, Invisible = 4, Gone = 8,
    }

    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0, Left = 3, Right = 5, Top = 48, Bottom = 80, CenterHorizontal = 1, CenterVertical = 16, Center = 17,
        FillHorizontal = 7, FillVertical = 112, Fill = 119, Start = 8388611, End = 8388613, ClipHorizontal = 8, ClipVertical = 128,
    }

    public enum OverScrollMode
    {
        Always = 0, IfContentScrolls = 1, Never = 2,
    }

    public enum MotionEventActions
    {
        Down = 0, Up = 1, Move = 2, Cancel = 3, Outside = 4,
    }

    public interface IViewParent : IJavaObject
    {
        IViewParent Parent { get; }
        void RequestLayout();
    }

    public class MotionEvent : Java.Lang.Object
    {
        internal View Target;

        public MotionEventActions Action { get; private set; }
        public MotionEventActions ActionMasked => Action;
        public long DownTime { get; private set; }
        public long EventTime { get; private set; }
        /// <summary>
        /// RawX and RawY return the same local coordinates as GetX and GetY, and PointerCount is
        /// fixed at 1; on Android raw coordinates are screen-based and an event can carry several
        /// pointers.
        /// </summary>
        public float RawX => x;
        public float RawY => y;
        float x, y;

        public float GetX() => x;
        public float GetY() => y;
        public int PointerCount => 1;

        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, int metaState) =>
            new MotionEvent { DownTime = downTime, EventTime = eventTime, Action = action, x = x, y = y };

        public void Recycle() { }
    }

    public class View : Java.Lang.Object
    {
        public const int NoId = -1;

        ViewStates visibility;
        bool enabled = true, clickable, longClickable;
        ViewGroup.LayoutParams layoutParams;
        Drawable background;
        Dictionary<int, Java.Lang.Object> keyedTags;
        IOnClickListener clickListener;
        IOnTouchListener touchListener;
        IOnLongClickListener longClickListener;
        int measuredWidth, measuredHeight;
        internal ViewGroup parent;
        internal Window window;

        public View(Context context) { Context = context; }

        public View(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }

        public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0) { }

        public View(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context)
        {
            // Only an XmlAttributeSet is read, and defStyleAttr and defStyleRes are ignored, so no
            // style or theme values reach the view as they would on Android.
            if (!(attrs is XmlAttributeSet a))
                return;
            if (a.Android("id") is string id)
                Id = Device.Resources.RefId(id);
            visibility = a.Text("visibility") switch { "invisible" => ViewStates.Invisible, "gone" => ViewStates.Gone, _ => ViewStates.Visible };
            enabled = a.Bool("enabled") ?? true;
            clickable = a.Bool("clickable") ?? clickable;
            Focusable = a.Bool("focusable") ?? Focusable;
            FocusableInTouchMode = a.Bool("focusableInTouchMode") ?? FocusableInTouchMode;
            Alpha = a.Text("alpha") is string alpha ? float.Parse(alpha, System.Globalization.CultureInfo.InvariantCulture) : 1f;
            ContentDescription = a.Text("contentDescription");
            if (a.Text("tag") is string tag)
                Tag = tag;
            if (a.Android("background") is string bg)
                background = Drawable.FromValue(bg);
            int p = (int)(a.Dimension("padding") ?? 0);
            // Edge attributes win over android:padding here, while on Android android:padding
            // overrides them; paddingStart and paddingEnd map straight to left and right, with no
            // right-to-left handling.
            PaddingLeft = (int)(a.Dimension("paddingLeft") ?? a.Dimension("paddingStart") ?? a.Dimension("paddingHorizontal") ?? p);
            PaddingRight = (int)(a.Dimension("paddingRight") ?? a.Dimension("paddingEnd") ?? a.Dimension("paddingHorizontal") ?? p);
            PaddingTop = (int)(a.Dimension("paddingTop") ?? a.Dimension("paddingVertical") ?? p);
            PaddingBottom = (int)(a.Dimension("paddingBottom") ?? a.Dimension("paddingVertical") ?? p);
            MinimumHeight = (int)(a.Dimension("minHeight") ?? 0);
            MinimumWidth = (int)(a.Dimension("minWidth") ?? 0);
        }

        protected View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Context Context { get; }
        public Resources Resources => Context.Resources;
        public virtual int Id { get; set; } = NoId;
        public Java.Lang.Object Tag { get; set; }
        public string ContentDescription { get; set; }
        public float Alpha { get; set; } = 1f;
        public float TranslationX { get; set; }
        public float TranslationY { get; set; }
        public float ScaleX { get; set; } = 1f;
        public float ScaleY { get; set; } = 1f;
        public float Rotation { get; set; }
        public float X { get => Left + TranslationX; set => TranslationX = value - Left; }
        public float Y { get => Top + TranslationY; set => TranslationY = value - Top; }
        public int Left { get; private set; }
        public int Top { get; private set; }
        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }
        public int MinimumHeight { get; private set; }
        public int MinimumWidth { get; private set; }
        public bool Focusable { get; set; }
        public bool FocusableInTouchMode { get; set; }
        public virtual bool Selected { get; set; }
        public virtual bool Activated { get; set; }
        public bool Pressed { get; set; }
        public bool SoundEffectsEnabled { get; set; } = true;
        public virtual OverScrollMode OverScrollMode { get; set; } = OverScrollMode.IfContentScrolls;
        public Android.Views.Animations.Animation Animation { get; private set; }

        public virtual ViewStates Visibility
        {
            get => visibility;
            set
            {
                if (visibility == value)
                    return;
                visibility = value;
                if (value != ViewStates.Visible && FindFocus() is View focused)
                    focused.ClearFocus();
                // OnVisibilityChanged is never called here, unlike Android, which reports the
                // change to the view.
                RequestLayout();
            }
        }

        public virtual bool Enabled
        {
            get => enabled;
            set
            {
                enabled = value;
                Invalidate();
            }
        }

        public bool Clickable { get => clickable; set => clickable = value; }
        public bool LongClickable { get => longClickable; set => longClickable = value; }
        public bool HasOnClickListeners => clickListener != null || click != null;

        public virtual ViewGroup.LayoutParams LayoutParameters
        {
            get => layoutParams;
            set
            {
                layoutParams = value;
                RequestLayout();
            }
        }

        public Drawable Background
        {
            get => background;
            set => SetBackgroundDrawable(value);
        }

        public IViewParent Parent => (IViewParent)parent ?? window?.ParentOfDecor;
        public View RootView
        {
            get
            {
                var v = this;
                while (v.parent != null)
                    v = v.parent;
                return v;
            }
        }

        internal Window AttachedWindow => RootView.window;
        public bool IsAttachedToWindow => AttachedWindow != null && AttachedWindow.Showing;
        public IBinder WindowToken => IsAttachedToWindow ? AttachedWindow.Token : null;
        public Handler Handler => IsAttachedToWindow ? new Handler(Looper.MainLooper) : null;

        public bool IsShown
        {
            get
            {
                for (View v = this; v != null; v = v.parent)
                    if (v.visibility != ViewStates.Visible)
                        return false;
                return IsAttachedToWindow;
            }
        }

        /// <summary>
        /// Android returns right minus left from the last layout, but Layout here stores only Left
        /// and Top. The size comes from the last measure or, failing that, from the layout params:
        /// a MatchParent width takes the parent's Width, or the device width with no parent, and
        /// any other negative value gives 0.
        /// </summary>
        public int Width => measuredWidth > 0 ? measuredWidth : EstimateSize(true);
        public int Height => measuredHeight > 0 ? measuredHeight : EstimateSize(false);
        public int MeasuredWidth => measuredWidth;
        public int MeasuredHeight => measuredHeight;

        int EstimateSize(bool horizontal)
        {
            int size = horizontal ? layoutParams?.Width ?? 0 : layoutParams?.Height ?? 0;
            if (size >= 0)
                return size;
            if (size == ViewGroup.LayoutParams.MatchParent)
                return parent != null ? (horizontal ? parent.Width : parent.Height) : horizontal ? Device.WidthPixels : Device.HeightPixels;
            return 0;
        }

        public virtual void SetBackgroundColor(Color color) => SetBackgroundDrawable(new ColorDrawable(color));

        public virtual void SetBackgroundDrawable(Drawable d)
        {
            background = d;
            background?.SetState(DrawableState());
            Invalidate();
        }

        public void SetBackgroundResource(int resid) => SetBackgroundDrawable(resid == 0 ? null : Drawable.FromResource(resid));

        internal int[] DrawableState()
        {
            var s = new List<int>();
            if (enabled)
                s.Add(Android.Resource.Attribute.StateEnabled);
            if (Pressed)
                s.Add(Android.Resource.Attribute.StatePressed);
            if (Selected)
                s.Add(Android.Resource.Attribute.StateSelected);
            if (IsFocused)
                s.Add(Android.Resource.Attribute.StateFocused);
            return s.ToArray();
        }

        public virtual void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left;
            PaddingTop = top;
            PaddingRight = right;
            PaddingBottom = bottom;
            RequestLayout();
        }

        public void SetMinimumHeight(int minHeight) => MinimumHeight = minHeight;
        public void SetMinimumWidth(int minWidth) => MinimumWidth = minWidth;
        public Java.Lang.Object GetTag(int key) => keyedTags != null && keyedTags.TryGetValue(key, out var v) ? v : null;
        public void SetTag(int key, Java.Lang.Object tag) => (keyedTags ??= new Dictionary<int, Java.Lang.Object>())[key] = tag;

        // Events and listeners, as Xamarin exposes them.
        EventHandler click;
        public event EventHandler Click
        {
            add { click += value; clickable = true; }
            remove { click -= value; }
        }

        public event EventHandler<LongClickEventArgs> LongClick
        {
            add { longClick += value; longClickable = true; }
            remove { longClick -= value; }
        }
        EventHandler<LongClickEventArgs> longClick;

        public event EventHandler<TouchEventArgs> Touch;
        public event EventHandler<FocusChangeEventArgs> FocusChange;
        public event EventHandler<KeyEventArgs> KeyPress;

        public void SetOnClickListener(IOnClickListener l)
        {
            clickListener = l;
            if (l != null)
                clickable = true;
        }

        public void SetOnTouchListener(IOnTouchListener l) => touchListener = l;
        public IOnFocusChangeListener OnFocusChangeListener { get; set; }

        public void SetOnLongClickListener(IOnLongClickListener l)
        {
            longClickListener = l;
            if (l != null)
                longClickable = true;
        }

        public virtual bool PerformClick()
        {
            bool handled = false;
            if (clickListener != null)
            {
                clickListener.OnClick(this);
                handled = true;
            }
            if (click != null)
            {
                click(this, EventArgs.Empty);
                handled = true;
            }
            return handled;
        }

        public virtual bool PerformLongClick()
        {
            if (longClickListener != null && longClickListener.OnLongClick(this))
                return true;
            if (longClick != null)
            {
                var e = new LongClickEventArgs(true);
                longClick(this, e);
                return e.Handled;
            }
            return false;
        }

        // The touch listener part of dispatchTouchEvent; true when the listener consumed the event.
        internal bool DispatchTouchListener(MotionEvent e)
        {
            if (!enabled)
                return false;
            if (touchListener != null && touchListener.OnTouch(this, e))
                return true;
            if (Touch != null)
            {
                var args = new TouchEventArgs(true, e);
                Touch(this, args);
                return args.Handled;
            }
            return false;
        }

        public virtual bool OnTouchEvent(MotionEvent e)
        {
            if (!clickable && !longClickable)
                return false;
            if (!enabled)
                return true;
            // Only Up acts. Down sets no pressed state and starts no long-press timer, so
            // LongClick never fires from touch. An Up also clicks without a preceding Down, where
            // Android needs the view to be pressed.
            if (e.Action == MotionEventActions.Up)
            {
                bool focusTaken = false;
                if (Focusable && FocusableInTouchMode && !IsFocused)
                    focusTaken = RequestFocus();
                if (!focusTaken)
                    PerformClick();
            }
            return true;
        }

        /// <summary>
        /// Always false: no key listener or KeyPress event runs from here, unlike Android's
        /// dispatchKeyEvent.
        /// </summary>
        public virtual bool DispatchKeyEvent(KeyEvent e) => false;

        // Focus lives in the window the view is attached to.
        public bool IsFocused => AttachedWindow?.focused == this;
        public virtual bool HasFocus => AttachedWindow?.focused is View f && (f == this || (this is ViewGroup g && g.IsAncestorOf(f)));
        public bool IsFocusable => Focusable;

        public View FindFocus() => AttachedWindow?.focused is View f && (f == this || (this is ViewGroup g && g.IsAncestorOf(f))) ? f : null;

        public bool RequestFocus()
        {
            // Only this view's own flags are checked; touch mode, FocusableInTouchMode and hidden
            // ancestors don't block focus as they do on Android.
            if (!Focusable || visibility != ViewStates.Visible || !enabled)
                return this is ViewGroup g && g.FocusFirstChild();
            var w = AttachedWindow;
            if (w == null)
                return false;
            w.SetFocus(this);
            return true;
        }

        /// <summary>
        /// Clears the window's focus even when another view holds it, whereas Android's clearFocus
        /// does nothing unless this view is focused.
        /// </summary>
        public void ClearFocus() => AttachedWindow?.SetFocus(null);

        internal void OnFocusChanged(bool gainFocus)
        {
            OnFocusChanged(gainFocus, FocusSearchDirection.Forward, null);
            OnFocusChangeListener?.OnFocusChange(this, gainFocus);
            FocusChange?.Invoke(this, new FocusChangeEventArgs(gainFocus));
        }

        protected virtual void OnFocusChanged(bool gainFocus, FocusSearchDirection direction, Rect previouslyFocusedRect) { }

        internal void RaiseKey(KeyEventArgs e) => KeyPress?.Invoke(this, e);

        public bool Post(Action action)
        {
            Looper.MainLooper.Post(action);
            return true;
        }

        public bool PostDelayed(Action action, long delayMillis)
        {
            Looper.MainLooper.Post(action, delayMillis);
            return true;
        }

        public bool RemoveCallbacks(Action action)
        {
            Looper.MainLooper.Remove((a, t) => a == action);
            return true;
        }

        public virtual void Invalidate() => CheckThread();
        public void PostInvalidate() { }

        public virtual void RequestLayout()
        {
            CheckThread();
            Window.ScheduleTraversal();
        }

        // Like ViewRootImpl: a view on screen may only be touched from the UI thread.
        void CheckThread()
        {
            if (Looper.MainLooper != null && !Looper.MainLooper.IsCurrentThread && IsAttachedToWindow)
                throw new CalledFromWrongThreadException("Only the original thread that created a view hierarchy can touch its views.");
        }
        public void ForceLayout() => RequestLayout();
        /// <summary>
        /// This is empty, so the child order in the parent is not changed, unlike Android.
        /// </summary>
        public void BringToFront() { }

        public void StartAnimation(Android.Views.Animations.Animation animation)
        {
            Animation = animation;
            animation.StartOn(this);
        }

        public void ClearAnimation()
        {
            Animation?.Cancel();
            Animation = null;
        }

        public View FindViewById(int id) => id == NoId ? null : FindViewTraversal(id);

        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        public View FindViewWithTag(Java.Lang.Object tag) => FindViewWithTagTraversal(tag);

        internal virtual View FindViewTraversal(int id) => Id == id ? this : null;

        /// <summary>
        /// Besides Equals, tags also match when their ToString texts are equal, which Android's
        /// equals-only lookup doesn't do.
        /// </summary>
        internal virtual View FindViewWithTagTraversal(Java.Lang.Object tag) => Tag != null && (Tag.Equals(tag) || Tag.ToString() == tag?.ToString()) ? this : null;

        // Measuring: the stand-in does no layout, but a measure pass runs OnMeasure like Android does.
        public void Measure(int widthMeasureSpec, int heightMeasureSpec) => OnMeasure(widthMeasureSpec, heightMeasureSpec);

        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) =>
            SetMeasuredDimension(GetDefaultSize(MinimumWidth, widthMeasureSpec), GetDefaultSize(MinimumHeight, heightMeasureSpec));

        protected void SetMeasuredDimension(int measuredWidth, int measuredHeight)
        {
            this.measuredWidth = measuredWidth;
            this.measuredHeight = measuredHeight;
        }

        public static int GetDefaultSize(int size, int measureSpec) => MeasureSpec.GetMode(measureSpec) == MeasureSpecMode.Unspecified ? size : MeasureSpec.GetSize(measureSpec);

        public void Layout(int l, int t, int r, int b)
        {
            Left = l;
            Top = t;
            OnLayout(true, l, t, r, b);
        }

        protected virtual void OnLayout(bool changed, int left, int top, int right, int bottom) { }
        protected virtual void OnFinishInflate() { }
        internal void FinishInflate() => OnFinishInflate();
        protected virtual void OnAttachedToWindow() { }
        protected virtual void OnDetachedFromWindow() { }
        protected virtual void OnSizeChanged(int w, int h, int oldw, int oldh) { }
        protected virtual void OnVisibilityChanged(View changedView, ViewStates visibility) { }

        internal virtual void DispatchAttached(bool attached)
        {
            if (attached)
                OnAttachedToWindow();
            else
                OnDetachedFromWindow();
        }

        public interface IOnClickListener : IJavaObject
        {
            void OnClick(View v);
        }

        public interface IOnTouchListener : IJavaObject
        {
            bool OnTouch(View v, MotionEvent e);
        }

        public interface IOnLongClickListener : IJavaObject
        {
            bool OnLongClick(View v);
        }

        public interface IOnFocusChangeListener : IJavaObject
        {
            void OnFocusChange(View v, bool hasFocus);
        }

        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus) { HasFocus = hasFocus; }
            public bool HasFocus { get; }
        }

        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e) { Handled = handled; Event = e; }
            public bool Handled { get; set; }
            public MotionEvent Event { get; }
        }

        public class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled) { Handled = handled; }
            public bool Handled { get; set; }
        }

        public class KeyEventArgs : EventArgs
        {
            public KeyEventArgs(bool handled, Keycode keyCode, KeyEvent e) { Handled = handled; KeyCode = keyCode; Event = e; }
            public bool Handled { get; set; }
            public Keycode KeyCode { get; }
            public KeyEvent Event { get; }
        }

        public static class MeasureSpec
        {
            public static int GetSize(int measureSpec) => measureSpec & 0x3fffffff;
            public static MeasureSpecMode GetMode(int measureSpec) => (MeasureSpecMode)(measureSpec & unchecked((int)0xc0000000));
            public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => (size & 0x3fffffff) | (int)mode;
        }
    }

    public class CalledFromWrongThreadException : Android.Util.AndroidRuntimeException
    {
        public CalledFromWrongThreadException(string message) : base(message) { }
    }

    public enum MeasureSpecMode
    {
        Unspecified = 0, Exactly = 0x40000000, AtMost = unchecked((int)0x80000000),
    }

    public enum FocusSearchDirection
    {
        Backward = 1, Forward = 2, Left = 17, Up = 33, Right = 66, Down = 130,
    }

    public enum Keycode
    {
        Unknown = 0, Back = 4, Enter = 66, Del = 67, Menu = 82, Search = 84,
    }

    public enum KeyEventActions
    {
        Down = 0, Up = 1,
    }

    public class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(KeyEventActions action, Keycode code) { Action = action; KeyCode = code; }
        public KeyEventActions Action { get; }
        public Keycode KeyCode { get; }
    }

}
