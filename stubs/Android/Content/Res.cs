// Stand-in for Android.Content.Res: Resources over the app's Resources/ folder, TypedArray over layout attributes, and the asset manager.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Host;
using Android.Util;

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        static Resources instance;
        static ResourceTable instanceTable;

        internal static Resources Instance
        {
            get
            {
                if (instanceTable != Device.Resources)
                {
                    instance = new Resources();
                    instanceTable = Device.Resources;
                }
                return instance;
            }
        }

        static ResourceTable T => Device.Resources;

        public DisplayMetrics DisplayMetrics => new DisplayMetrics();
        public Configuration Configuration => new Configuration();

        public string GetString(int id) => id switch
        {
            Android.Resource.String.Ok => "OK", Android.Resource.String.Cancel => "Cancel", Android.Resource.String.Yes => "Yes", Android.Resource.String.No => "No",
            _ => T.Resolve(T.GetString(id)),
        };
        public string GetString(int id, params Java.Lang.Object[] formatArgs) => JavaFormat(GetString(id), formatArgs);
        public string GetText(int id) => GetString(id);
        public string[] GetStringArray(int id) => T.GetStringArray(id);
        public int[] GetIntArray(int id) => T.GetIntArray(id);
        public string GetQuantityString(int id, int quantity, params Java.Lang.Object[] formatArgs)
        {
            var e = T.Value(id, "plurals");
            // The form is fixed here: 1 picks "one", 0 picks "zero" when present, and anything
            // else picks "other". Android applies the locale's plural rules, under which English
            // never picks "zero".
            var item = e.Elements("item").FirstOrDefault(i => (string)i.Attribute("quantity") == (quantity == 1 ? "one" : quantity == 0 ? "zero" : "other"))
                ?? e.Elements("item").First(i => (string)i.Attribute("quantity") == "other");
            return JavaFormat(T.Resolve(ResourceTable.Text(item)), formatArgs);
        }

        public Color GetColor(int id) => new Color(T.GetColor(id));
        public Color GetColor(int id, Theme theme) => GetColor(id);
        public float GetDimension(int id) => T.GetDimension(id);
        public int GetDimensionPixelSize(int id)
        {
            float v = T.GetDimension(id);
            int px = (int)(v + 0.5f);
            return px != 0 ? px : v == 0 ? 0 : v > 0 ? 1 : -1;
        }

        public int GetDimensionPixelOffset(int id) => (int)T.GetDimension(id);
        public bool GetBoolean(int id) => T.GetBoolean(id);
        public int GetInteger(int id) => T.GetInteger(id);
        public Drawable GetDrawable(int id) => Drawable.FromResource(id);
        public Drawable GetDrawable(int id, Theme theme) => GetDrawable(id);
        public Stream OpenRawResource(int id) => File.OpenRead(T.File(id) ?? throw new NotFoundException("Resource ID #0x" + id.ToString("x")));

        public int GetIdentifier(string name, string defType, string defPackage)
        {
            int colon = name.IndexOf(':');
            if (colon >= 0)
                name = name.Substring(colon + 1);
            int slash = name.IndexOf('/');
            if (slash >= 0)
            {
                defType = name.Substring(0, slash);
                name = name.Substring(slash + 1);
            }
            return T.GetId(defType, name);
        }

        public string GetResourceEntryName(int id) => T.Lookup(id).Name;
        public string GetResourceTypeName(int id) => T.Lookup(id).Kind;
        public string GetResourceName(int id) => Device.PackageName + ":" + T.Lookup(id).Kind + "/" + T.Lookup(id).Name;

        // Java's String.format for the patterns resources use: %s %d %f %n$s %.2f %%.
        internal static string JavaFormat(string format, object[] args)
        {
            if (args == null || args.Length == 0)
                return format;
            int next = 0;
            return Regex.Replace(format, @"%(?:(\d+)\$)?([-#+ 0,(]*)(\d+)?(?:\.(\d+))?([a-zA-Z%])", m =>
            {
                char conv = m.Groups[5].Value[0];
                if (conv == '%')
                    return "%";
                if (conv == 'n')
                    return "\n";
                int index = m.Groups[1].Success ? int.Parse(m.Groups[1].Value) - 1 : next++;
                object arg = index < args.Length ? args[index] : null;
                var text = arg?.ToString() ?? "null";
                if ((conv == 'f' || conv == 'e') && double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double d))
                    text = d.ToString("F" + (m.Groups[4].Success ? m.Groups[4].Value : "6"), CultureInfo.InvariantCulture);
                // The ',', '+', ' ' and '(' flags are matched but ignored, unlike Java, where ','
                // adds grouping separators and '+' forces a sign.
                if (m.Groups[3].Success)
                    text = m.Groups[2].Value.Contains('-') ? text.PadRight(int.Parse(m.Groups[3].Value)) : text.PadLeft(int.Parse(m.Groups[3].Value), m.Groups[2].Value.Contains('0') ? '0' : ' ');
                return text;
            });
        }

        public class NotFoundException : Java.Lang.RuntimeException
        {
            public NotFoundException() { }
            public NotFoundException(string message) : base(message) { }
        }

        public sealed class Theme : Java.Lang.Object
        {
            public TypedArray ObtainStyledAttributes(int[] attrs) => new TypedArray(null, attrs);
            public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes) => new TypedArray(set as XmlAttributeSet, attrs);
        }
    }

    public class Configuration : Java.Lang.Object
    {
        /// <summary>
        /// Orientation follows only Device.IsTablet, whereas Android reports the current screen
        /// orientation.
        /// </summary>
        public Android.Content.Res.Orientation Orientation => Device.IsTablet ? Orientation.Landscape : Orientation.Portrait;
        public int SmallestScreenWidthDp => Device.IsTablet ? 800 : 360;
        public int ScreenWidthDp => (int)(Device.WidthPixels / Device.Density);
        public int ScreenHeightDp => (int)(Device.HeightPixels / Device.Density);
    }

    public enum Orientation
    {
        Undefined = 0, Portrait = 1, Landscape = 2,
    }

    public class TypedArray : Java.Lang.Object
    {
        readonly XmlAttributeSet set;
        readonly int[] attrs;
        bool recycled;

        internal TypedArray(XmlAttributeSet set, int[] attrs)
        {
            this.set = set;
            this.attrs = attrs;
        }

        public int Length() => attrs?.Length ?? 0;
        public int IndexCount => Enumerable.Range(0, Length()).Count(HasValue);

        string Raw(int index)
        {
            if (recycled)
                throw new Java.Lang.RuntimeException("Cannot make calls to a recycled instance!");
            if (set == null)
                return null;
            foreach (var name in Device.Resources.StyleableNames(attrs, index))
            {
                var v = name.StartsWith("android_") ? set.Android(name.Substring(8)) : set.Custom(name);
                if (v != null)
                    return v;
            }
            return null;
        }

        string Value(int index) => Device.Resources.Resolve(Raw(index));

        public bool HasValue(int index) => Raw(index) != null;
        public string GetString(int index) => Value(index);
        public string GetText(int index) => Value(index);
        public bool GetBoolean(int index, bool defValue) => Value(index) is string v ? bool.Parse(v) : defValue;
        public int GetInt(int index, int defValue) => Value(index) is string v ? int.Parse(v, CultureInfo.InvariantCulture) : defValue;
        public int GetInteger(int index, int defValue) => GetInt(index, defValue);
        public float GetFloat(int index, float defValue) => Value(index) is string v ? float.Parse(v, CultureInfo.InvariantCulture) : defValue;
        public Color GetColor(int index, int defValue) => new Color(Value(index) is string v ? ResourceTable.ParseColor(v) : defValue);
        public float GetDimension(int index, float defValue) => Value(index) is string v ? ResourceTable.ParseDimension(v, Device.Density) : defValue;
        public int GetDimensionPixelSize(int index, int defValue) => Value(index) is string v ? (int)(ResourceTable.ParseDimension(v, Device.Density) + 0.5f) : defValue;
        public int GetDimensionPixelOffset(int index, int defValue) => Value(index) is string v ? (int)ResourceTable.ParseDimension(v, Device.Density) : defValue;
        public int GetResourceId(int index, int defValue) => Raw(index) is string v && Device.Resources.RefId(v) is int id && id != 0 ? id : defValue;
        public Drawable GetDrawable(int index) => Raw(index) is string v ? Drawable.FromValue(v) : null;
        public void Recycle() => recycled = true;
    }

    public sealed class AssetManager : Java.Lang.Object
    {
        internal static readonly AssetManager Instance = new AssetManager();

        internal static string PathOf(string fileName) => System.IO.Path.Combine(Device.AssetsDir, fileName.Replace('/', System.IO.Path.DirectorySeparatorChar));

        public Stream Open(string fileName)
        {
            var path = PathOf(fileName);
            if (!File.Exists(path))
                throw new Java.IO.FileNotFoundException(fileName);
            return File.OpenRead(path);
        }

        public string[] List(string path)
        {
            var dir = PathOf(path);
            return Directory.Exists(dir) ? Directory.GetFileSystemEntries(dir).Select(System.IO.Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal).ToArray() : new string[0];
        }
    }
}

namespace Java.IO
{
    public class FileNotFoundException : IOException
    {
        public FileNotFoundException(string message) : base(message) { }
    }
}
