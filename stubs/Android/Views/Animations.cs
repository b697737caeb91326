// Stand-in for Android.Views.Animations and Android.Views.InputMethods: animations from anim/*.xml without motion, and the soft keyboard.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Host;
using Android.OS;
using Android.Runtime;

namespace Android.Views.Animations
{
    public interface IInterpolator : IJavaObject
    {
        float GetInterpolation(float input);
    }

    public class LinearInterpolator : Java.Lang.Object, IInterpolator
    {
        public float GetInterpolation(float input) => input;
    }

    public enum RepeatMode
    {
        Restart = 1, Reverse = 2,
    }

    public enum Dimension
    {
        Absolute = 0, RelativeToSelf = 1, RelativeToParent = 2,
    }

    public abstract class Animation : Java.Lang.Object
    {
        IAnimationListener listener;

        protected Animation() { }
        protected Animation(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public long Duration { get; set; }
        public long StartOffset { get; set; }
        public bool FillAfter { get; set; }
        public bool FillBefore { get; set; } = true;
        public bool FillEnabled { get; set; }
        public int RepeatCount { get; set; }
        public RepeatMode RepeatMode { get; set; } = RepeatMode.Restart;
        public IInterpolator Interpolator { get; set; }
        public bool HasStarted { get; private set; }
        public bool HasEnded { get; private set; }

        public event EventHandler<AnimationStartEventArgs> AnimationStart;
        public event EventHandler<AnimationEndEventArgs> AnimationEnd;
        public event EventHandler<AnimationRepeatEventArgs> AnimationRepeat;

        public void SetAnimationListener(IAnimationListener l) => listener = l;
        /// <summary>
        /// The resID is ignored and a linear interpolator is always set, whereas Android loads the
        /// interpolator from the resource.
        /// </summary>
        public void SetInterpolator(Context context, int resID) => Interpolator = new LinearInterpolator();
        public virtual void Start() => HasStarted = false;
        public virtual void Reset() => HasStarted = HasEnded = false;
        public virtual void Cancel()
        {
            if (HasStarted && !HasEnded)
                End();
        }

        public virtual void Initialize(int width, int height, int parentWidth, int parentHeight) { }

        // No motion: the start callbacks run now, the end ones on the next turn of the UI loop.
        internal void StartOn(View view)
        {
            // Duration, StartOffset, RepeatCount and the interpolator are never applied, and the
            // view is not changed.
            HasStarted = true;
            HasEnded = false;
            listener?.OnAnimationStart(this);
            AnimationStart?.Invoke(this, new AnimationStartEventArgs(this));
            Looper.MainLooper.Post(() =>
            {
                if (!HasEnded)
                    End();
            });
        }

        void End()
        {
            HasEnded = true;
            listener?.OnAnimationEnd(this);
            AnimationEnd?.Invoke(this, new AnimationEndEventArgs(this));
        }

        /// <summary>
        /// Raises only the event, whereas Android would also call the listener's OnAnimationRepeat.
        /// </summary>
        internal void Repeat() => AnimationRepeat?.Invoke(this, new AnimationRepeatEventArgs(this));

        public interface IAnimationListener : IJavaObject
        {
            void OnAnimationEnd(Animation animation);
            void OnAnimationRepeat(Animation animation);
            void OnAnimationStart(Animation animation);
        }

        public class AnimationStartEventArgs : EventArgs
        {
            public AnimationStartEventArgs(Animation animation) { Animation = animation; }
            public Animation Animation { get; }
        }

        public class AnimationEndEventArgs : EventArgs
        {
            public AnimationEndEventArgs(Animation animation) { Animation = animation; }
            public Animation Animation { get; }
        }

        public class AnimationRepeatEventArgs : EventArgs
        {
            public AnimationRepeatEventArgs(Animation animation) { Animation = animation; }
            public Animation Animation { get; }
        }
    }

    public class AlphaAnimation : Animation
    {
        public AlphaAnimation(float fromAlpha, float toAlpha) { FromAlpha = fromAlpha; ToAlpha = toAlpha; }
        public float FromAlpha { get; }
        public float ToAlpha { get; }
    }

    public class TranslateAnimation : Animation
    {
        /// <summary>
        /// The arguments here and in the scale and rotate constructors are dropped, so the
        /// animation keeps no deltas, scales, angles or pivots.
        /// </summary>
        public TranslateAnimation(float fromXDelta, float toXDelta, float fromYDelta, float toYDelta) { }
        public TranslateAnimation(Dimension fromXType, float fromXValue, Dimension toXType, float toXValue, Dimension fromYType, float fromYValue, Dimension toYType, float toYValue) { }
    }

    public class ScaleAnimation : Animation
    {
        public ScaleAnimation(float fromX, float toX, float fromY, float toY) { }
        public ScaleAnimation(float fromX, float toX, float fromY, float toY, Dimension pivotXType, float pivotXValue, Dimension pivotYType, float pivotYValue) { }
    }

    public class RotateAnimation : Animation
    {
        public RotateAnimation(float fromDegrees, float toDegrees) { }
        public RotateAnimation(float fromDegrees, float toDegrees, Dimension pivotXType, float pivotXValue, Dimension pivotYType, float pivotYValue) { }
    }

    public class AnimationSet : Animation
    {
        readonly List<Animation> animations = new List<Animation>();
        public AnimationSet(bool shareInterpolator) { }
        public void AddAnimation(Animation a) => animations.Add(a);
        public IList<Animation> Animations => animations;
    }

    public static class AnimationUtils
    {
        public static long CurrentAnimationTimeMillis() => SystemClock.UptimeMillis();

        public static Animation LoadAnimation(Context context, int id)
        {
            if (id == Android.Resource.Animation.FadeIn || id == Android.Resource.Animation.FadeOut)
                return new AlphaAnimation(id == Android.Resource.Animation.FadeIn ? 0 : 1, id == Android.Resource.Animation.FadeIn ? 1 : 0) { Duration = 400 };
            if (id == Android.Resource.Animation.SlideInLeft || id == Android.Resource.Animation.SlideOutRight)
                return new TranslateAnimation(0, 0, 0, 0) { Duration = 400 };
            return FromXml(Device.Resources.Xml(id).Root);
        }

        static float F(XElement e, string name, float def = 0)
        {
            var v = Device.Resources.Resolve((string)e.Attribute(XName.Get(name, ResourceTable.AndroidNs)));
            // The suffixes are stripped, so "50%p" gives 50 as if it were absolute, where Android
            // reads it as half the parent's size.
            return v == null ? def : float.Parse(v.TrimEnd('%', 'p'), CultureInfo.InvariantCulture);
        }

        static Animation FromXml(XElement e)
        {
            Animation a = e.Name.LocalName switch
            {
                "set" => new AnimationSet(true),
                "alpha" => new AlphaAnimation(F(e, "fromAlpha", 1), F(e, "toAlpha", 1)),
                "translate" => new TranslateAnimation(F(e, "fromXDelta"), F(e, "toXDelta"), F(e, "fromYDelta"), F(e, "toYDelta")),
                "scale" => new ScaleAnimation(F(e, "fromXScale", 1), F(e, "toXScale", 1), F(e, "fromYScale", 1), F(e, "toYScale", 1)),
                "rotate" => new RotateAnimation(F(e, "fromDegrees"), F(e, "toDegrees")),
                var other => throw new Java.Lang.RuntimeException("Unknown animation name: " + other),
            };
            // Only duration, startOffset and fillAfter are read, while Android also reads
            // attributes such as interpolator, repeatCount, repeatMode and fillBefore.
            a.Duration = (long)F(e, "duration");
            a.StartOffset = (long)F(e, "startOffset");
            var fillAfter = (string)e.Attribute(XName.Get("fillAfter", ResourceTable.AndroidNs));
            a.FillAfter = fillAfter == "true";
            if (a is AnimationSet set)
                foreach (var child in e.Elements())
                    set.AddAnimation(FromXml(child));
            return a;
        }
    }
}

namespace Android.Views.InputMethods
{
    [Flags]
    public enum ShowFlags
    {
        Implicit = 1, Forced = 2,
    }

    [Flags]
    public enum HideSoftInputFlags
    {
        None = 0, ImplicitOnly = 1, NotAlways = 2,
    }

    public enum ImeAction
    {
        Unspecified = 0, None = 1, Go = 2, Search = 3, Send = 4, Next = 5, Done = 6, Previous = 7,
    }

    public class InputMethodManager : Java.Lang.Object
    {
        internal static readonly InputMethodManager Instance = new InputMethodManager();

        /// <summary>
        /// Both report whether the stub keyboard is shown, whereas on Android they concern whether
        /// a view is being served by the input method.
        /// </summary>
        public bool IsActive => Device.KeyboardShown;
        public bool IsAcceptingText => Device.KeyboardShown;

        public bool ShowSoftInput(View view, ShowFlags flags)
        {
            if (view == null || !view.IsAttachedToWindow)
                return false;
            Device.KeyboardShown = true;
            return true;
        }

        public bool HideSoftInputFromWindow(Android.OS.IBinder windowToken, HideSoftInputFlags flags)
        {
            if (windowToken == null)
                return false;
            bool was = Device.KeyboardShown;
            Device.KeyboardShown = false;
            return was;
        }

        public void ToggleSoftInput(ShowFlags showFlags, HideSoftInputFlags hideFlags) => Device.KeyboardShown = !Device.KeyboardShown;
    }
}
