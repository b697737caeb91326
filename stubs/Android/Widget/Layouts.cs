// Stand-in for the Android.Widget layouts: FrameLayout, LinearLayout, RelativeLayout, TableLayout, ScrollView, Space.
using System;
using Android.Content;
using Android.Host;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    /// <summary>
    /// Layout containers that read orientation, gravity, weights and weightSum from XML attributes
    /// and store per-child layout params and RelativeLayout rules, but their OnLayout bodies are
    /// empty, so unlike Android no child is ever positioned.
    /// </summary>
    public enum Orientation
    {
        Horizontal = 0, Vertical = 1,
    }

    internal static class Gravity
    {
        internal static GravityFlags Parse(string text)
        {
            if (text == null)
                return GravityFlags.NoGravity;
            GravityFlags g = 0;
            foreach (var part in text.Split('|'))
                g |= part.Trim() switch
                {
                    "left" => GravityFlags.Left, "right" => GravityFlags.Right, "top" => GravityFlags.Top, "bottom" => GravityFlags.Bottom,
                    "center" => GravityFlags.Center, "center_horizontal" => GravityFlags.CenterHorizontal, "center_vertical" => GravityFlags.CenterVertical,
                    "start" => GravityFlags.Start, "end" => GravityFlags.End, "fill" => GravityFlags.Fill, "fill_horizontal" => GravityFlags.FillHorizontal,
                    "fill_vertical" => GravityFlags.FillVertical, _ => GravityFlags.NoGravity,
                };
            return g;
        }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected FrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public GravityFlags ForegroundGravity { get; set; }

        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);
        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent);
        protected override void OnLayout(bool changed, int left, int top, int right, int bottom) { }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, GravityFlags gravity) : base(width, height) { Gravity = gravity; }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { Gravity = Android.Widget.Gravity.Parse((attrs as XmlAttributeSet)?.Text("layout_gravity")); }
            public GravityFlags Gravity { get; set; } = GravityFlags.NoGravity;
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }
        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0) { }
        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            if (attrs is XmlAttributeSet a)
            {
                Orientation = a.Text("orientation") == "vertical" ? Orientation.Vertical : Orientation.Horizontal;
                Gravity = Android.Widget.Gravity.Parse(a.Text("gravity"));
                WeightSum = a.Text("weightSum") is string w ? float.Parse(w, System.Globalization.CultureInfo.InvariantCulture) : -1;
            }
        }

        protected LinearLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Orientation Orientation { get; set; }
        public GravityFlags Gravity { get; set; }
        public float WeightSum { get; set; } = -1;
        public bool BaselineAligned { get; set; } = true;
        public void SetGravity(GravityFlags gravity) => Gravity = gravity;
        /// <summary>
        /// Replaces the whole gravity, unlike Android, which changes only the horizontal bits and
        /// keeps the vertical ones; SetVerticalGravity below likewise replaces everything instead
        /// of just the vertical bits.
        /// </summary>
        public void SetHorizontalGravity(GravityFlags gravity) => Gravity = gravity;
        public void SetVerticalGravity(GravityFlags gravity) => Gravity = gravity;

        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);
        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() =>
            Orientation == Orientation.Horizontal ? new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent) : new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);
        protected override void OnLayout(bool changed, int l, int t, int r, int b) { }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, float weight) : base(width, height) { Weight = weight; }
            public LayoutParams(ViewGroup.LayoutParams p) : base(p) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
            {
                if (attrs is XmlAttributeSet a)
                {
                    Gravity = Android.Widget.Gravity.Parse(a.Text("layout_gravity"));
                    Weight = a.Text("layout_weight") is string w ? float.Parse(w, System.Globalization.CultureInfo.InvariantCulture) : 0;
                }
            }

            public float Weight { get; set; }
            public GravityFlags Gravity { get; set; } = GravityFlags.NoGravity;
        }
    }

    public enum LayoutRules
    {
        LeftOf = 0, RightOf = 1, Above = 2, Below = 3, AlignBaseline = 4, AlignLeft = 5, AlignTop = 6, AlignRight = 7, AlignBottom = 8,
        AlignParentLeft = 9, AlignParentTop = 10, AlignParentRight = 11, AlignParentBottom = 12, CenterInParent = 13,
        CenterHorizontal = 14, CenterVertical = 15, StartOf = 16, EndOf = 17, AlignStart = 18, AlignEnd = 19, AlignParentStart = 20, AlignParentEnd = 21,
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }
        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected RelativeLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public GravityFlags Gravity { get; set; }
        public void SetGravity(GravityFlags gravity) => Gravity = gravity;

        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);
        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
        protected override void OnLayout(bool changed, int l, int t, int r, int b) { }

        public new class LayoutParams : MarginLayoutParams
        {
            readonly int[] rules = new int[22];
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
            public void AddRule(LayoutRules verb) => rules[(int)verb] = -1;
            public void AddRule(LayoutRules verb, int anchor) => rules[(int)verb] = anchor;
            public void RemoveRule(LayoutRules verb) => rules[(int)verb] = 0;
            public int[] GetRules() => rules;
        }
    }

    public class TableLayout : LinearLayout
    {
        public TableLayout(Context context) : base(context) { Orientation = Orientation.Vertical; }
        public TableLayout(Context context, IAttributeSet attrs) : base(context, attrs) { Orientation = Orientation.Vertical; }

        public new class LayoutParams : LinearLayout.LayoutParams
        {
            public LayoutParams() : base(MatchParent, WrapContent) { }
            /// <summary>
            /// Keeps the width as given, whereas Android's TableLayout always gives its rows a
            /// match_parent width.
            /// </summary>
            public LayoutParams(int w, int h) : base(w, h) { }
            public LayoutParams(int w, int h, float initWeight) : base(w, h, initWeight) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
        }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }
        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ScrollView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected ScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int ScrollX { get; private set; }
        public int ScrollY { get; private set; }
        public bool FillViewport { get; set; }
        public bool SmoothScrollingEnabled { get; set; } = true;

        /// <summary>
        /// Stores the offsets exactly as passed; Android's ScrollView clamps them to the child's
        /// scrollable range, so negative or past-the-end values survive here.
        /// </summary>
        public void ScrollTo(int x, int y)
        {
            ScrollX = x;
            ScrollY = y;
        }

        /// <summary>
        /// Jumps at once with no animation, unlike Android.
        /// </summary>
        public void SmoothScrollTo(int x, int y) => ScrollTo(x, y);
        public bool FullScroll(FocusSearchDirection direction)
        {
            // Down stores int.MaxValue instead of the content's bottom edge, which Android would
            // compute and scroll to.
            ScrollTo(0, direction == FocusSearchDirection.Down ? int.MaxValue : 0);
            return true;
        }
    }

}
