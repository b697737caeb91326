// Stand-in for Android's resource table: ids from the app's Resource designer class, values and files from the Resources/ folder beside the app.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Android.Host
{
    public sealed class ResourceTable
    {
        public const string AndroidNs = "http://schemas.android.com/apk/res/android";

        static readonly Dictionary<string, string> kinds = new Dictionary<string, string>
        {
            ["Animation"] = "anim", ["Animator"] = "animator", ["Array"] = "array", ["Attribute"] = "attr", ["Boolean"] = "bool",
            ["Color"] = "color", ["Dimension"] = "dimen", ["Drawable"] = "drawable", ["Id"] = "id", ["Integer"] = "integer",
            ["Layout"] = "layout", ["Menu"] = "menu", ["Mipmap"] = "mipmap", ["Plurals"] = "plurals", ["Raw"] = "raw",
            ["String"] = "string", ["Style"] = "style", ["Styleable"] = "styleable", ["Xml"] = "xml", ["Font"] = "font",
        };

        // Framework ids (android:id/...) the stand-in itself uses.
        static readonly Dictionary<int, string> frameworkIds = new Dictionary<int, string>
        {
            [Android.Resource.Id.Content] = "content", [Android.Resource.Id.Button1] = "button1", [Android.Resource.Id.Button2] = "button2",
            [Android.Resource.Id.Button3] = "button3", [Android.Resource.Id.Message] = "message", [Android.Resource.Id.Title] = "title",
            [Android.Resource.Id.List] = "list", [Android.Resource.Id.Text1] = "text1", [Android.Resource.Id.Text2] = "text2",
            [Android.Resource.Id.Progress] = "progress", [Android.Resource.Id.Icon] = "icon",
        };

        readonly Dictionary<int, (string Kind, string Name)> byId = new Dictionary<int, (string, string)>();
        readonly Dictionary<(string, string), int> byName = new Dictionary<(string, string), int>();
        readonly List<(string Field, int Index)> styleableIndexes = new List<(string, int)>();
        readonly List<(string Name, int[] Attrs)> styleables = new List<(string, int[])>();
        readonly Dictionary<(string, string), XElement> values = new Dictionary<(string, string), XElement>();
        readonly Dictionary<(string, string), string> files = new Dictionary<(string, string), string>();
        readonly Dictionary<string, XDocument> xmlCache = new Dictionary<string, XDocument>();
        int nextId = 0x7f7f0000;

        public string Root { get; }
        public bool IsTablet { get; }
        public Type ResourceClass { get; }

        public ResourceTable(Assembly app, string root, bool tablet)
        {
            Root = root;
            IsTablet = tablet;
            ResourceClass = app.GetTypes().FirstOrDefault(t => t.Name == "Resource" && t.GetNestedType("Id") != null)
                ?? app.GetTypes().FirstOrDefault(t => t.Name == "Resource" && t.GetNestedTypes().Length > 0);
            if (ResourceClass != null)
            {
                ResourceClass.GetMethod("UpdateIdValues", BindingFlags.Public | BindingFlags.Static)?.Invoke(null, null);
                foreach (var nested in ResourceClass.GetNestedTypes())
                {
                    if (!kinds.TryGetValue(nested.Name, out var kind))
                        kind = nested.Name.ToLowerInvariant();
                    foreach (var f in nested.GetFields(BindingFlags.Public | BindingFlags.Static))
                    {
                        if (kind == "styleable")
                        {
                            if (f.FieldType == typeof(int[]))
                                styleables.Add((f.Name, (int[])f.GetValue(null)));
                            else if (f.FieldType == typeof(int))
                                styleableIndexes.Add((f.Name, (int)f.GetValue(null)));
                            continue;
                        }
                        if (f.FieldType != typeof(int))
                            continue;
                        int id = (int)f.GetValue(null);
                        byId.TryAdd(id, (kind, f.Name));
                        // Names differing only in case (Title, title) are distinct; the exact name wins.
                        byName.TryAdd((kind, f.Name), id);
                        byName.TryAdd((kind, f.Name.ToLowerInvariant()), id);
                    }
                }
            }
            if (Directory.Exists(root))
                Load();
        }

        // Variant score of a folder qualifier string; -1 when the variant does not apply to this device.
        int Score(string qualifiers)
        {
            int score = 0;
            // Each dash-separated qualifier must be one of the kinds handled below, and any other
            // qualifier, such as a locale or night qualifier, drops the whole folder, where
            // Android would match it against the device's configuration.
            foreach (var q in qualifiers.Split('-', StringSplitOptions.RemoveEmptyEntries))
            {
                if (q.StartsWith("sw") && q.EndsWith("dp") && int.TryParse(q.Substring(2, q.Length - 4), out int sw))
                {
                    // The device's smallest width is fixed at 800dp on a tablet and 360dp
                    // otherwise rather than read from a screen, so sw600dp scores 1000 + 600 =
                    // 1600 on a tablet and is dropped on a phone.
                    if (sw > (IsTablet ? 800 : 360))
                        return -1;
                    score += 1000 + sw;
                }
                else if (q == "land" || q == "port")
                {
                    // Orientation follows the tablet flag alone: a tablet counts as landscape and
                    // any other device as portrait, whatever the current rotation.
                    if ((q == "land") != IsTablet)
                        return -1;
                    score += 500;
                }
                else if (q.Length > 1 && q[0] == 'v' && int.TryParse(q.Substring(1), out int v))
                {
                    if (v > (int)Android.OS.Build.VERSION.SdkInt)
                        return -1;
                    score += v;
                }
                else if (q.EndsWith("dpi"))
                    score += q == (IsTablet ? "xhdpi" : "xxhdpi") ? 5 : q == "nodpi" || q == "anydpi" ? 4 : 1;
                else
                    return -1;
            }
            return score;
        }

        void Load()
        {
            var valueScores = new Dictionary<(string, string), int>();
            var fileScores = new Dictionary<(string, string), int>();
            foreach (var dir in Directory.GetDirectories(Root))
            {
                var folder = Path.GetFileName(dir);
                int dash = folder.IndexOf('-');
                var type = dash < 0 ? folder : folder.Substring(0, dash);
                int score = Score(dash < 0 ? "" : folder.Substring(dash + 1));
                if (score < 0)
                    continue;
                foreach (var file in Directory.GetFiles(dir))
                {
                    if (type == "values")
                    {
                        if (!file.EndsWith(".xml", StringComparison.OrdinalIgnoreCase))
                            continue;
                        foreach (var e in XDocument.Load(file).Root.Elements())
                        {
                            var name = (string)e.Attribute("name");
                            if (name == null)
                                continue;
                            var kind = e.Name.LocalName switch
                            {
                                "item" => (string)e.Attribute("type") ?? "string",
                                "string-array" or "integer-array" => "array",
                                "declare-styleable" or "eat-comment" or "skip" => null,
                                var k => k,
                            };
                            if (kind == null)
                                continue;
                            var key = (kind, name.ToLowerInvariant());
                            // Folders are ranked by their summed score instead of Android's
                            // elimination by qualifier precedence. On a tie, a values entry read
                            // later replaces the earlier one, while for files the first one read
                            // is kept.
                            if (!valueScores.TryGetValue(key, out int old) || old <= score)
                            {
                                valueScores[key] = score;
                                values[key] = e;
                            }
                            EnsureId(kind, name);
                        }
                    }
                    else
                    {
                        var name = Path.GetFileName(file);
                        name = name.Substring(0, name.IndexOf('.') < 0 ? name.Length : name.IndexOf('.'));
                        var kind = type == "mipmap" ? "mipmap" : type;
                        var key = (kind, name.ToLowerInvariant());
                        if (!fileScores.TryGetValue(key, out int old) || old < score)
                        {
                            fileScores[key] = score;
                            files[key] = file;
                        }
                        EnsureId(kind, name);
                    }
                }
            }
        }

        // Names the app's designer lacks still get an id, as aapt would give them.
        int EnsureId(string kind, string name)
        {
            var key = (kind, name.ToLowerInvariant());
            if (byName.TryGetValue((kind, name), out int id) || byName.TryGetValue(key, out id))
                return id;
            id = nextId++;
            byName[key] = id;
            byId[id] = (kind, name);
            return id;
        }

        public int GetId(string kind, string name) => byName.TryGetValue((kind, name), out int id) || byName.TryGetValue((kind, name.ToLowerInvariant()), out id) ? id : 0;

        public int IdFor(string kind, string name) => EnsureId(kind, name);

        public (string Kind, string Name) Lookup(int id)
        {
            if (byId.TryGetValue(id, out var entry))
                return entry;
            if (frameworkIds.TryGetValue(id, out var fw))
                return ("id", "android:" + fw);
            throw new Android.Content.Res.Resources.NotFoundException("Resource ID #0x" + id.ToString("x"));
        }

        public string IdName(int id)
        {
            if (id == 0 || id == -1)
                return null;
            if (byId.TryGetValue(id, out var entry))
                return entry.Name;
            return frameworkIds.TryGetValue(id, out var fw) ? "android:" + fw : "0x" + id.ToString("x");
        }

        public int IdByName(string name)
        {
            if (name.StartsWith("android:"))
                return frameworkIds.FirstOrDefault(p => p.Value == name.Substring(8)).Key;
            return GetId("id", name);
        }

        public XElement Value(int id, string expectedKind = null)
        {
            var (kind, name) = Lookup(id);
            if (values.TryGetValue((kind, name.ToLowerInvariant()), out var e))
                return e;
            if (kind == "string" || kind == "array" || expectedKind == null)
                throw new Android.Content.Res.Resources.NotFoundException("Resource ID #0x" + id.ToString("x") + " (" + kind + "/" + name + ")");
            throw new Android.Content.Res.Resources.NotFoundException("Resource ID #0x" + id.ToString("x") + " type " + kind + " is not " + expectedKind);
        }

        public XElement Value(string kind, string name) => values.TryGetValue((kind, name.ToLowerInvariant()), out var e) ? e : null;

        public string File(int id)
        {
            var (kind, name) = Lookup(id);
            return files.TryGetValue((kind, name.ToLowerInvariant()), out var f) ? f : null;
        }

        public XDocument Xml(int id)
        {
            var path = File(id) ?? throw new Android.Content.Res.Resources.NotFoundException("Resource ID #0x" + id.ToString("x") + " (" + Lookup(id).Name + ") has no file");
            if (!xmlCache.TryGetValue(path, out var doc))
                xmlCache[path] = doc = XDocument.Load(path, LoadOptions.SetLineInfo);
            return doc;
        }

        // Resolves "@kind/name" (and "@+id/name") to an id; 0 when the text is no reference.
        public int RefId(string text)
        {
            if (string.IsNullOrEmpty(text) || text[0] != '@' || text == "@null")
                return 0;
            var body = text.Substring(1).TrimStart('+');
            int slash = body.IndexOf('/');
            if (slash < 0)
                return 0;
            var kind = body.Substring(0, slash);
            var name = body.Substring(slash + 1);
            if (kind.StartsWith("android:"))
                return kind == "android:id" ? IdByName("android:" + name) : 0;
            int colon = kind.IndexOf(':');
            if (colon >= 0)
                kind = kind.Substring(colon + 1);
            return kind == "id" ? EnsureId("id", name) : GetId(kind, name);
        }

        // The text of a value after following references.
        public string Resolve(string text)
        {
            for (int depth = 0; depth < 10 && text != null && text.StartsWith("@") && text != "@null"; depth++)
            {
                int id = RefId(text);
                if (id == 0)
                    return text.StartsWith("@android:string/") ? FrameworkString(text.Substring(16)) : null;
                var (kind, name) = Lookup(id);
                if (kind == "id" || kind == "drawable" || kind == "layout" || kind == "anim" || kind == "style" || kind == "mipmap")
                    return text;
                var e = Value(kind, name);
                if (e == null)
                    return null;
                text = Text(e);
            }
            return text;
        }

        /// <summary>
        /// Only ok, cancel, yes and no have text here. Any other framework string name comes back
        /// as the name itself, not as the platform's localized string.
        /// </summary>
        static string FrameworkString(string name) => name switch
        {
            "ok" => "OK", "cancel" => "Cancel", "yes" => "Yes", "no" => "No", _ => name,
        };

        // Android's string unescaping: surrounding quotes, \n \t \' \" \\ \@ \?, whitespace collapsed outside quotes.
        public static string Text(XElement e)
        {
            var raw = string.Concat(e.Nodes().Select(n => n is XText t ? t.Value : n is XElement x ? string.Concat(x.DescendantNodes().OfType<XText>().Select(y => y.Value)) : ""));
            var sb = new System.Text.StringBuilder();
            bool quoted = false;
            for (int i = 0; i < raw.Length; i++)
            {
                char c = raw[i];
                if (c == '\\' && i + 1 < raw.Length)
                {
                    char n = raw[++i];
                    sb.Append(n == 'n' ? '\n' : n == 't' ? '\t' : n == 'u' && i + 4 < raw.Length ? (char)Convert.ToInt32(raw.Substring(i + 1, 4), 16) : n);
                    if (n == 'u')
                        i += 4;
                }
                else if (c == '"')
                    quoted = !quoted;
                else if (!quoted && char.IsWhiteSpace(c))
                {
                    if (sb.Length > 0 && sb[sb.Length - 1] != ' ')
                        sb.Append(' ');
                }
                else
                    sb.Append(c);
            }
            return e.Name.LocalName == "string" || e.Name.LocalName == "item" ? sb.ToString().Trim(' ') : sb.ToString().Trim();
        }

        public string GetString(int id) => Text(Value(id, "string"));

        public string[] GetStringArray(int id) => Value(id, "array").Elements("item").Select(i => Resolve(Text(i))).ToArray();

        public int[] GetIntArray(int id) => GetStringArray(id).Select(s => int.Parse(s, CultureInfo.InvariantCulture)).ToArray();

        public string GetValueText(int id, string expectedKind)
        {
            var text = Resolve(Text(Value(id, expectedKind)));
            return text ?? throw new Android.Content.Res.Resources.NotFoundException("Resource ID #0x" + id.ToString("x"));
        }

        public static float ParseDimension(string text, float density)
        {
            text = text.Trim();
            int i = text.Length;
            while (i > 0 && char.IsLetter(text[i - 1]))
                i--;
            float v = float.Parse(text.Substring(0, i), CultureInfo.InvariantCulture);
            // sp is scaled by density alone, with no user font scale as Android applies. px and
            // any unit not listed leave the number as it is, so "12sp" at density 2 gives 24 and
            // "12px" gives 12.
            return text.Substring(i) switch
            {
                "dp" or "dip" or "sp" => v * density,
                "pt" => v * 160f * density / 72f,
                "in" => v * 160f * density,
                "mm" => v * 160f * density / 25.4f,
                _ => v,
            };
        }

        public float GetDimension(int id) => ParseDimension(GetValueText(id, "dimen"), Device.Density);

        public static int ParseColor(string text)
        {
            text = text.Trim();
            if (!text.StartsWith("#"))
                return Android.Graphics.Color.ParseColor(text).ToArgb();
            var hex = text.Substring(1);
            if (hex.Length == 3 || hex.Length == 4)
                hex = string.Concat(hex.Select(c => new string(c, 2)));
            uint v = uint.Parse(hex, NumberStyles.HexNumber);
            if (hex.Length == 6)
                v |= 0xff000000;
            return unchecked((int)v);
        }

        public int GetColor(int id)
        {
            var (kind, name) = Lookup(id);
            if (kind == "color" && files.ContainsKey((kind, name.ToLowerInvariant())))
            {
                var items = Xml(id).Root.Elements("item");
                var plain = items.LastOrDefault(i => !i.Attributes().Any(a => a.Name.LocalName.StartsWith("state_"))) ?? items.Last();
                return ParseColor(Resolve((string)plain.Attribute(XName.Get("color", AndroidNs))));
            }
            return ParseColor(GetValueText(id, "color"));
        }

        public bool GetBoolean(int id) => bool.Parse(GetValueText(id, "bool"));

        public int GetInteger(int id) => int.Parse(GetValueText(id, "integer"), CultureInfo.InvariantCulture);

        // Style items, parents first, as (attribute name with prefix, value).
        public List<(string Name, string Value)> StyleItems(string styleRef)
        {
            var result = new List<(string, string)>();
            var name = styleRef;
            if (name.StartsWith("@style/"))
                name = name.Substring(7);
            var chain = new List<XElement>();
            for (int depth = 0; depth < 10 && name != null; depth++)
            {
                var e = Value("style", name);
                if (e == null)
                    break;
                chain.Insert(0, e);
                // A parent written as @android: or android: ends the chain, so framework style
                // items are not inherited here as they would be on Android. With no parent
                // attribute, a dotted name falls back to its prefix, so Base.Title continues with
                // Base.
                var parent = (string)e.Attribute("parent");
                if (parent != null)
                    name = parent.StartsWith("@style/") ? parent.Substring(7) : parent.StartsWith("@android:") || parent.StartsWith("android:") ? null : parent;
                else
                    name = name.Contains('.') ? name.Substring(0, name.LastIndexOf('.')) : null;
            }
            foreach (var e in chain)
                foreach (var item in e.Elements("item"))
                    result.Add(((string)item.Attribute("name"), Text(item)));
            return result;
        }

        // The attribute names a styleable's index stands for: the attr of the array entry and the designer's X_attr index fields.
        public List<string> StyleableNames(int[] attrs, int index)
        {
            var names = new List<string>();
            if (attrs != null && index < attrs.Length && byId.TryGetValue(attrs[index], out var entry))
                names.Add(entry.Name);
            foreach (var s in styleables)
                if (ReferenceEquals(s.Attrs, attrs))
                    names.AddRange(styleableIndexes.Where(l => l.Index == index && l.Field.StartsWith(s.Name + "_")).Select(l => l.Field.Substring(s.Name.Length + 1)));
            return names;
        }
    }
}
