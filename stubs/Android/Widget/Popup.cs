// Stand-in for Android.Widget.PopupWindow and Toast: popups are windows the host's screen dump lists; toasts are remembered for it.
using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Host;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class PopupWindow : Java.Lang.Object
    {
        Window window;
        View content;

        public PopupWindow() { }
        public PopupWindow(Context context) : this(context, null) { }
        public PopupWindow(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }
        public PopupWindow(Context context, IAttributeSet attrs, int defStyleAttr) { Context = context; }
        public PopupWindow(View contentView) : this(contentView, 0, 0) { }
        public PopupWindow(int width, int height) : this(null, width, height) { }
        public PopupWindow(View contentView, int width, int height) : this(contentView, width, height, false) { }
        public PopupWindow(View contentView, int width, int height, bool focusable)
        {
            Context = contentView?.Context;
            ContentView = contentView;
            Width = width;
            Height = height;
            Focusable = focusable;
        }

        protected PopupWindow(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        internal Context Context { get; private set; }
        internal View Anchor { get; private set; }
        internal Window Window => window;

        public View ContentView
        {
            get => content;
            set
            {
                if (IsShowing)
                    return;
                content = value;
                Context ??= value?.Context;
            }
        }

        public int Width { get; set; }
        public int Height { get; set; }
        public bool Focusable { get; set; }
        public bool Touchable { get; set; } = true;
        public bool OutsideTouchable { get; set; }
        public int AnimationStyle { get; set; }
        public Drawable Background { get; private set; }
        public bool IsShowing { get; private set; }
        public event EventHandler DismissEvent;
        IOnDismissListener dismissListener;

        public void SetBackgroundDrawable(Drawable background) => Background = background;
        public void SetOnDismissListener(IOnDismissListener l) => dismissListener = l;
        public void SetFocusable(bool focusable) => Focusable = focusable;
        public void SetOutsideTouchable(bool touchable) => OutsideTouchable = touchable;

        public void ShowAsDropDown(View anchor) => ShowAsDropDown(anchor, 0, 0);
        /// <summary>
        /// The x and y offsets are ignored in this stub, so the popup only records the anchor;
        /// Android places the popup below the anchor, shifted by these offsets.
        /// </summary>
        public void ShowAsDropDown(View anchor, int xoff, int yoff) => Show(anchor);
        /// <summary>
        /// The offsets and gravity are ignored in this stub; Android uses them to place the popup
        /// relative to the anchor.
        /// </summary>
        public void ShowAsDropDown(View anchor, int xoff, int yoff, GravityFlags gravity) => Show(anchor);
        /// <summary>
        /// Gravity and the x and y position are ignored in this stub, and the parent is stored as
        /// the anchor; Android places the popup at that position in the parent's window.
        /// </summary>
        public void ShowAtLocation(View parent, GravityFlags gravity, int x, int y) => Show(parent);

        void Show(View anchor)
        {
            if (IsShowing || content == null)
                return;
            if (anchor == null || !anchor.IsAttachedToWindow)
                throw new Android.Views.WindowManagerBadTokenException("Unable to add window -- token null is not valid; is your activity running?");
            Anchor = anchor;
            window = new Window(content.Context);
            window.SetContentView(content, new ViewGroup.LayoutParams(Width == 0 ? ViewGroup.LayoutParams.WrapContent : Width, Height == 0 ? ViewGroup.LayoutParams.WrapContent : Height));
            IsShowing = true;
            Device.Popups.Add(this);
            window.Attach();
        }

        /// <summary>
        /// Update() does nothing in this stub, and the other overloads only store the new width and
        /// height; the showing window's layout, anchor and position stay as they were, while
        /// Android applies the new state to a popup that is showing.
        /// </summary>
        public void Update() { }
        public void Update(int width, int height) { Width = width; Height = height; }
        public void Update(View anchor, int width, int height) { Width = width; Height = height; }
        public void Update(int x, int y, int width, int height) { Width = width; Height = height; }

        public virtual void Dismiss()
        {
            if (!IsShowing)
                return;
            IsShowing = false;
            Device.Popups.Remove(this);
            window.Detach();
            ((ViewGroup)window.contentParent).RemoveAllViews();
            dismissListener?.OnDismiss();
            DismissEvent?.Invoke(this, EventArgs.Empty);
        }

        // Removed with its activity, without the dismiss callbacks (Android's leaked window).
        internal void Leak()
        {
            IsShowing = false;
            Device.Popups.Remove(this);
            window?.Detach();
        }

        public interface IOnDismissListener : IJavaObject
        {
            void OnDismiss();
        }
    }

    public enum ToastLength
    {
        Short = 0, Long = 1,
    }

    public class Toast : Java.Lang.Object
    {
        string text;

        public Toast(Context context)
        {
            if (!Looper.MainLooper.IsCurrentThread)
                throw new Java.Lang.RuntimeException("Can't create handler inside thread that has not called Looper.prepare()");
        }

        public ToastLength Duration { get; set; }
        public View View { get; set; }

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(context) { text = text, Duration = duration };
        public static Toast MakeText(Context context, int resId, ToastLength duration) => MakeText(context, context.Resources.GetString(resId), duration);
        public static Toast MakeText(Context context, Java.Lang.ICharSequence text, ToastLength duration) => MakeText(context, text?.ToString(), duration);

        public void SetText(string s) => text = s;
        public void SetText(int resId) => text = Android.Content.Res.Resources.Instance.GetString(resId);
        /// <summary>
        /// Gravity and offsets are ignored in this stub; Android uses them to place the toast on
        /// screen.
        /// </summary>
        public void SetGravity(GravityFlags gravity, int xOffset, int yOffset) { }

        public void Show()
        {
            lock (Device.Toasts)
                Device.Toasts.Add(text ?? (View as TextView)?.Text ?? View?.GetType().Name);
        }

        /// <summary>
        /// Cancel does nothing in this stub, so a shown toast stays recorded in Device.Toasts;
        /// Android hides the toast or removes it from the queue.
        /// </summary>
        public void Cancel() { }
    }
}

namespace Android.Views
{
    public class WindowManagerBadTokenException : Android.Util.AndroidRuntimeException
    {
        public WindowManagerBadTokenException(string message) : base(message) { }
    }
}
