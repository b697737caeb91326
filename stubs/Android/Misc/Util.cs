// Stand-in for Android.Util: attribute sets from layout XML, display metrics, dimension conversion and the log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Android.Host;
using Android.Runtime;

namespace Android.Util
{
    public interface IAttributeSet : IJavaObject
    {
        int AttributeCount { get; }
        string IdAttribute { get; }
        string PositionDescription { get; }
        int StyleAttribute { get; }
        string GetAttributeName(int index);
        string GetAttributeValue(int index);
        string GetAttributeValue(string namespaceURI, string name);
        int GetAttributeResourceValue(string namespaceURI, string attribute, int defaultValue);
        bool GetAttributeBooleanValue(string namespaceURI, string attribute, bool defaultValue);
        int GetAttributeIntValue(string namespaceURI, string attribute, int defaultValue);
        float GetAttributeFloatValue(string namespaceURI, string attribute, float defaultValue);
    }

    // The attributes of one layout element, followed by the items of its style="..." that the element does not set itself.
    public sealed class XmlAttributeSet : Java.Lang.Object, IAttributeSet
    {
        readonly List<(string Ns, string Name, string Value)> attrs = new List<(string, string, string)>();
        internal readonly XElement Element;

        public XmlAttributeSet(XElement element)
        {
            Element = element;
            foreach (var a in element.Attributes())
                if (!a.IsNamespaceDeclaration)
                    attrs.Add((a.Name.NamespaceName, a.Name.LocalName, a.Value));
            // Style items are merged into the set here, unlike Android, whose attribute set holds
            // only the element's own attributes and leaves style values to obtainStyledAttributes.
            var style = (string)element.Attribute("style");
            if (style != null && Device.Resources != null)
                foreach (var (name, value) in Device.Resources.StyleItems(style))
                {
                    var ns = name.StartsWith("android:") ? ResourceTable.AndroidNs : "";
                    var local = name.Substring(name.IndexOf(':') + 1);
                    if (!attrs.Any(x => x.Name == local && (x.Ns == ResourceTable.AndroidNs) == (ns == ResourceTable.AndroidNs)))
                        attrs.Add((ns, local, value));
                }
        }

        public int AttributeCount => attrs.Count;
        public string IdAttribute => Android("id");
        public string PositionDescription => "Binary XML file line #" + ((IXmlLineInfo)Element).LineNumber;
        public int StyleAttribute => Device.Resources.RefId((string)Element.Attribute("style"));
        public string GetAttributeName(int index) => attrs[index].Name;
        public string GetAttributeValue(int index) => attrs[index].Value;
        public string GetAttributeValue(string namespaceURI, string name)
        {
            foreach (var a in attrs)
                if (a.Name == name && (a.Ns == (namespaceURI ?? "") || (namespaceURI != ResourceTable.AndroidNs && a.Ns != ResourceTable.AndroidNs && namespaceURI != null && namespaceURI.StartsWith("http://schemas.android.com/apk/res"))))
                    return a.Value;
            return null;
        }

        public int GetAttributeResourceValue(string namespaceURI, string attribute, int defaultValue)
        {
            var v = GetAttributeValue(namespaceURI, attribute);
            return v == null ? defaultValue : Device.Resources.RefId(v);
        }

        public bool GetAttributeBooleanValue(string namespaceURI, string attribute, bool defaultValue)
        {
            var v = Device.Resources.Resolve(GetAttributeValue(namespaceURI, attribute));
            return v == null ? defaultValue : bool.Parse(v);
        }

        public int GetAttributeIntValue(string namespaceURI, string attribute, int defaultValue)
        {
            var v = Device.Resources.Resolve(GetAttributeValue(namespaceURI, attribute));
            return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
        }

        public float GetAttributeFloatValue(string namespaceURI, string attribute, float defaultValue)
        {
            var v = Device.Resources.Resolve(GetAttributeValue(namespaceURI, attribute));
            return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture);
        }

        // Raw value of android:NAME.
        internal string Android(string name) => GetAttributeValue(ResourceTable.AndroidNs, name);

        // Raw value of an app attribute (any prefix other than android:).
        internal string Custom(string name)
        {
            foreach (var a in attrs)
                if (a.Name == name && a.Ns != ResourceTable.AndroidNs)
                    return a.Value;
            return null;
        }

        internal string Text(string name) => Device.Resources.Resolve(Android(name));
        internal bool? Bool(string name) => Text(name) is string v ? bool.Parse(v) : null;
        internal float? Dimension(string name) => Text(name) is string v ? ResourceTable.ParseDimension(v, Device.Density) : null;
        internal int? Color(string name) => Text(name) is string v && !v.StartsWith("@") ? ResourceTable.ParseColor(v) : null;

        internal int Size(string name)
        {
            var v = Text(name);
            return v switch
            {
                null => global::Android.Views.ViewGroup.LayoutParams.WrapContent,
                "match_parent" or "fill_parent" => global::Android.Views.ViewGroup.LayoutParams.MatchParent,
                "wrap_content" => global::Android.Views.ViewGroup.LayoutParams.WrapContent,
                _ => (int)ResourceTable.ParseDimension(v, Device.Density),
            };
        }
    }

    public class DisplayMetrics : Java.Lang.Object
    {
        public float Density { get; set; } = Device.Density;
        /// <summary>
        /// ScaledDensity equals Density here, while Android multiplies it by the user's font scale.
        /// </summary>
        public float ScaledDensity { get; set; } = Device.Density;
        public DisplayMetricsDensity DensityDpi { get; set; } = (DisplayMetricsDensity)(int)(Device.Density * 160);
        public int WidthPixels { get; set; } = Device.WidthPixels;
        public int HeightPixels { get; set; } = Device.HeightPixels;
        /// <summary>
        /// Xdpi and Ydpi are derived from Density here, while Android reports the screen's measured
        /// dots per inch.
        /// </summary>
        public float Xdpi { get; set; } = Device.Density * 160;
        public float Ydpi { get; set; } = Device.Density * 160;
    }

    public enum DisplayMetricsDensity
    {
        Low = 120, Medium = 160, Tv = 213, High = 240, Xhigh = 320, Xxhigh = 480, Xxxhigh = 640, Default = 160,
    }

    public enum ComplexUnitType
    {
        Px = 0, Dip = 1, Sp = 2, Pt = 3, In = 4, Mm = 5,
    }

    public class TypedValue : Java.Lang.Object
    {
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics) => unit switch
        {
            ComplexUnitType.Dip => value * metrics.Density,
            ComplexUnitType.Sp => value * metrics.ScaledDensity,
            ComplexUnitType.Pt => value * metrics.Xdpi / 72f,
            ComplexUnitType.In => value * metrics.Xdpi,
            ComplexUnitType.Mm => value * metrics.Xdpi / 25.4f,
            _ => value,
        };
    }

    public enum LogPriority
    {
        Verbose = 2, Debug = 3, Info = 4, Warn = 5, Error = 6, Assert = 7,
    }

    public static class Log
    {
        static int Write(char level, string tag, string msg)
        {
            lock (Device.Log)
                Device.Log.WriteLine(level + "/" + tag + ": " + msg);
            // Every call returns 0 in this stub, where Android's Log methods return the number of
            // bytes written.
            return 0;
        }

        public static int V(string tag, string msg) => Write('V', tag, msg);
        public static int D(string tag, string msg) => Write('D', tag, msg);
        public static int I(string tag, string msg) => Write('I', tag, msg);
        public static int W(string tag, string msg) => Write('W', tag, msg);
        public static int E(string tag, string msg) => Write('E', tag, msg);
        public static int E(string tag, string msg, Java.Lang.Throwable tr) => Write('E', tag, msg + "\n" + tr);
        public static int Wtf(string tag, string msg) => Write('F', tag, msg);
        public static int Debug(string tag, string format, params object[] args) => Write('D', tag, string.Format(format, args));
        public static int Info(string tag, string format, params object[] args) => Write('I', tag, string.Format(format, args));
        public static int Warn(string tag, string format, params object[] args) => Write('W', tag, string.Format(format, args));
        public static int Error(string tag, string format, params object[] args) => Write('E', tag, string.Format(format, args));
        public static int Verbose(string tag, string format, params object[] args) => Write('V', tag, string.Format(format, args));
    }
}
