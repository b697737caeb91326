// Stand-in for Android.Graphics.Drawables: drawables built from colours, bitmaps and drawable/*.xml (shape, selector, layer-list).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Host;

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
        int[] state = new int[0];

        // What the drawable was made from (resource name or file), for the screen dump.
        internal string Source { get; set; }

        public virtual int IntrinsicWidth => -1;
        public virtual int IntrinsicHeight => -1;
        public Rect Bounds { get; set; } = new Rect();
        public ColorFilter ColorFilter { get; private set; }
        public virtual int Alpha { get; set; } = 255;
        public virtual int Opacity => -3;
        public virtual Drawable Current => this;

        public virtual Drawable Mutate() => this;
        public void SetBounds(int left, int top, int right, int bottom) => Bounds = new Rect(left, top, right, bottom);
        public void SetColorFilter(Color color, PorterDuff.Mode mode) => ColorFilter = new PorterDuffColorFilter(color, mode);
        public virtual void SetColorFilter(ColorFilter cf) => ColorFilter = cf;
        public void ClearColorFilter() => ColorFilter = null;
        public virtual void SetAlpha(int alpha) => Alpha = alpha;
        public virtual void SetTint(int tintColor) => ColorFilter = new PorterDuffColorFilter(new Color(tintColor), PorterDuff.Mode.SrcIn);
        /// <summary>
        /// Always returns false and redraws nothing, even for a StateListDrawable whose current
        /// item changes. Android returns true when the new state changes the drawable's appearance.
        /// </summary>
        public virtual bool SetState(int[] stateSet)
        {
            state = stateSet;
            return false;
        }

        public int[] GetState() => state;
        public virtual void InvalidateSelf() { }

        internal static Drawable FromValue(string value)
        {
            var table = Device.Resources;
            int id = table.RefId(value);
            if (id != 0 && table.Lookup(id).Kind != "color")
                return FromResource(id);
            var text = table.Resolve(value);
            return text == null ? null : new ColorDrawable(new Color(ResourceTable.ParseColor(text)));
        }

        internal static Drawable FromResource(int id)
        {
            var table = Device.Resources;
            var (kind, name) = table.Lookup(id);
            if (kind == "color")
                return new ColorDrawable(new Color(table.GetColor(id))) { Source = "@color/" + name };
            var path = table.File(id) ?? throw new Android.Content.Res.Resources.NotFoundException("Resource ID #0x" + id.ToString("x") + " (" + kind + "/" + name + ")");
            var d = path.EndsWith(".xml", StringComparison.OrdinalIgnoreCase) ? FromXml(table.Xml(id).Root) : new BitmapDrawable(path);
            d.Source = "@" + kind + "/" + name;
            return d;
        }

        static string A(XElement e, string name) => Device.Resources.Resolve((string)e.Attribute(XName.Get(name, ResourceTable.AndroidNs)));

        static Drawable Inner(XElement item)
        {
            var reference = (string)item.Attribute(XName.Get("drawable", ResourceTable.AndroidNs));
            if (reference != null)
                return FromValue(reference);
            var child = item.Elements().FirstOrDefault();
            return child == null ? null : FromXml(child);
        }

        static Drawable FromXml(XElement root)
        {
            switch (root.Name.LocalName)
            {
                case "shape":
                    var g = new GradientDrawable();
                    g.SetShape(A(root, "shape") switch { "oval" => ShapeType.Oval, "line" => ShapeType.Line, "ring" => ShapeType.Ring, _ => ShapeType.Rectangle });
                    foreach (var e in root.Elements())
                        switch (e.Name.LocalName)
                        {
                            case "solid":
                                if (A(e, "color") is string c)
                                    g.SetColor(ResourceTable.ParseColor(c));
                                break;
                            case "corners":
                                if (A(e, "radius") is string r)
                                    g.SetCornerRadius(ResourceTable.ParseDimension(r, Device.Density));
                                break;
                            case "stroke":
                                g.SetStroke((int)ResourceTable.ParseDimension(A(e, "width") ?? "0", Device.Density), ResourceTable.ParseColor(A(e, "color") ?? "#000000"));
                                break;
                            case "size":
                                g.SetSize((int)ResourceTable.ParseDimension(A(e, "width") ?? "-1", Device.Density), (int)ResourceTable.ParseDimension(A(e, "height") ?? "-1", Device.Density));
                                break;
                            case "gradient":
                                g.SetColors(new[] { A(e, "startColor"), A(e, "centerColor"), A(e, "endColor") }.Where(x => x != null).Select(ResourceTable.ParseColor).ToArray());
                                break;
                        }
                    return g;
                case "selector":
                    var s = new StateListDrawable();
                    foreach (var item in root.Elements("item"))
                    {
                        var states = item.Attributes().Where(a => a.Name.LocalName.StartsWith("state_"))
                            .Select(a => (a.Value == "true" ? 1 : -1) * Android.Resource.Attribute.ForState(a.Name.LocalName)).ToArray();
                        var d = Inner(item);
                        if (d != null)
                            s.AddState(states, d);
                    }
                    return s;
                case "layer-list":
                    return new LayerDrawable(root.Elements("item").Select(Inner).Where(d => d != null).ToArray());
                case "bitmap":
                case "nine-patch":
                    var src = (string)root.Attribute(XName.Get("src", ResourceTable.AndroidNs));
                    return src == null ? new ColorDrawable(Color.Transparent) : FromValue(src);
                case "color":
                    return new ColorDrawable(new Color(ResourceTable.ParseColor(A(root, "color") ?? "#00000000")));
                case "inset":
                case "clip":
                case "scale":
                case "rotate":
                    return Inner(root) ?? new ColorDrawable(Color.Transparent);
                default:
                    return new ColorDrawable(Color.Transparent);
            }
        }
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable() { }
        public ColorDrawable(Color color) { Color = color; }
        public Color Color { get; set; }
    }

    public enum ShapeType
    {
        Rectangle = 0, Oval = 1, Line = 2, Ring = 3,
    }

    public class GradientDrawable : Drawable
    {
        int width = -1, height = -1;

        public GradientDrawable() { }
        /// <summary>
        /// The orientation is ignored in this stub, unlike Android, which draws the gradient along
        /// it.
        /// </summary>
        public GradientDrawable(Orientation orientation, int[] colors) { SetColors(colors); }

        public ShapeType Shape { get; private set; }
        public int Color { get; private set; }
        public int[] Colors { get; private set; }
        public float CornerRadius { get; private set; }
        public int StrokeWidth { get; private set; }
        public int StrokeColor { get; private set; }
        public override int IntrinsicWidth => width;
        public override int IntrinsicHeight => height;

        public void SetShape(ShapeType shape) => Shape = shape;
        public void SetColor(int argb) => Color = argb;
        public void SetColors(int[] colors) => Colors = colors;
        public void SetCornerRadius(float radius) => CornerRadius = radius;
        /// <summary>
        /// Only the first radius is kept, whereas Android gives each corner its own pair of radii.
        /// </summary>
        public void SetCornerRadii(float[] radii) => CornerRadius = radii?.FirstOrDefault() ?? 0;
        public void SetSize(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public void SetStroke(int width, Color color) => SetStroke(width, color.ToArgb());
        public void SetStroke(int width, int color)
        {
            StrokeWidth = width;
            StrokeColor = color;
        }

        public enum Orientation
        {
            TopBottom, TrBl, RightLeft, BrTl, BottomTop, BlTr, LeftRight, TlBr,
        }
    }

    public class BitmapDrawable : Drawable
    {
        Bitmap bitmap;
        readonly string path;

        public BitmapDrawable() { }
        public BitmapDrawable(Bitmap bitmap) { this.bitmap = bitmap; Source = bitmap == null ? null : "bitmap " + bitmap.Width + "x" + bitmap.Height; }
        public BitmapDrawable(Android.Content.Res.Resources res, Bitmap bitmap) : this(bitmap) { }
        public BitmapDrawable(string filepath) { path = filepath; }
        public BitmapDrawable(Android.Content.Res.Resources res, string filepath) { path = filepath; }

        // Placeholder art may be blank, so the file is decoded only when the bitmap is asked for.
        public Bitmap Bitmap => bitmap ??= path == null ? null : BitmapFactory.DecodeFile(path);
        public override int IntrinsicWidth => Bitmap?.Width ?? -1;
        public override int IntrinsicHeight => Bitmap?.Height ?? -1;
    }

    public class StateListDrawable : Drawable
    {
        readonly List<(int[] States, Drawable Drawable)> items = new List<(int[], Drawable)>();

        public void AddState(int[] stateSet, Drawable drawable) => items.Add((stateSet, drawable));

        public int StateCount => items.Count;

        public override Drawable Current
        {
            get
            {
                var state = GetState();
                foreach (var (states, d) in items)
                    if (states.All(s => s > 0 ? state.Contains(s) : !state.Contains(-s)))
                        return d;
                return null;
            }
        }

        public override int IntrinsicWidth => Current?.IntrinsicWidth ?? -1;
        public override int IntrinsicHeight => Current?.IntrinsicHeight ?? -1;
    }

    public class LayerDrawable : Drawable
    {
        readonly Drawable[] layers;
        public LayerDrawable(Drawable[] layers) { this.layers = layers; }
        public int NumberOfLayers => layers.Length;
        public Drawable GetDrawable(int index) => layers[index];
    }
}
