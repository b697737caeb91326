// Stand-in for Android.OS (Bundle, Build, Environment, PowerManager, IBinder, IParcelable), Android.Net.Uri, Android.Database cursors and Android.Provider.MediaStore.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Host;
using Android.Runtime;

namespace Android.OS
{
    public interface IParcelable : IJavaObject
    {
    }

    public interface IBinder : IJavaObject
    {
    }

    public class Binder : Java.Lang.Object, IBinder
    {
    }

    public sealed class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> map = new Dictionary<string, object>();

        public Bundle() { }
        public Bundle(Bundle b) { PutAll(b); }

        public int Size() => map.Count;
        public bool IsEmpty => map.Count == 0;
        public ICollection<string> KeySet() => map.Keys.ToList();
        public bool ContainsKey(string key) => map.ContainsKey(key);
        public void Remove(string key) => map.Remove(key);
        public void Clear() => map.Clear();
        public void PutAll(Bundle b)
        {
            foreach (var p in b.map)
                map[p.Key] = p.Value;
        }

        T Get<T>(string key, T def) => map.TryGetValue(key, out var v) && v is T t ? t : def;

        public void PutString(string key, string value) => map[key] = value;
        public void PutInt(string key, int value) => map[key] = value;
        public void PutLong(string key, long value) => map[key] = value;
        public void PutBoolean(string key, bool value) => map[key] = value;
        public void PutDouble(string key, double value) => map[key] = value;
        public void PutStringArray(string key, string[] value) => map[key] = value;
        public void PutParcelable(string key, IParcelable value) => map[key] = value;
        public void PutBundle(string key, Bundle value) => map[key] = value;
        public void PutSerializable(string key, Java.Lang.Object value) => map[key] = value;

        public string GetString(string key) => Get<string>(key, null);
        public string GetString(string key, string defaultValue) => Get(key, defaultValue);
        public int GetInt(string key) => Get(key, 0);
        public int GetInt(string key, int defaultValue) => Get(key, defaultValue);
        public long GetLong(string key) => Get(key, 0L);
        public long GetLong(string key, long defaultValue) => Get(key, defaultValue);
        public bool GetBoolean(string key) => Get(key, false);
        public bool GetBoolean(string key, bool defaultValue) => Get(key, defaultValue);
        public double GetDouble(string key) => Get(key, 0.0);
        public double GetDouble(string key, double defaultValue) => Get(key, defaultValue);
        public string[] GetStringArray(string key) => Get<string[]>(key, null);
        public Java.Lang.Object GetParcelable(string key) => Get<Java.Lang.Object>(key, null);
        public Bundle GetBundle(string key) => Get<Bundle>(key, null);
        public Java.Lang.Object GetSerializable(string key) => Get<Java.Lang.Object>(key, null);
        /// <summary>
        /// Only Java objects, strings and ints come back; other stored values such as longs, bools,
        /// doubles or string arrays give null here, while Android's Bundle.get returns any stored
        /// value.
        /// </summary>
        public Java.Lang.Object Get(string key) => map.TryGetValue(key, out var v) ? v as Java.Lang.Object ?? (v is string s ? (Java.Lang.Object)s : v is int i ? (Java.Lang.Object)i : null) : null;
    }

    public enum BuildVersionCodes
    {
        Base = 1, IceCreamSandwich = 14, JellyBean = 16, JellyBeanMr1 = 17, JellyBeanMr2 = 18, Kitkat = 19, Lollipop = 21, LollipopMr1 = 22,
        M = 23, N = 24, NMr1 = 25, O = 26,
    }

    public static class Build
    {
        public static string CpuAbi => "x86_64";
        public static string Model => Android.Host.Device.IsTablet ? "Host Tablet" : "Host Phone";
        public static string Manufacturer => "host";

        public static class VERSION
        {
            /// <summary>
            /// The version is fixed at API 23 whatever the host, where Android reports the device's
            /// own level; Release and Sdk match it.
            /// </summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.M;
            public static string Release => "6.0";
            public static string Sdk => "23";
        }
    }

    public static class Environment
    {
        public static string DirectoryPictures => "Pictures";
        public static string DirectoryDownloads => "Download";
        public static string DirectoryDcim => "DCIM";
        public const string MediaMounted = "mounted";

        public static Java.IO.File ExternalStorageDirectory => new Java.IO.File(Android.Host.Device.ExternalStorageDir);
        /// <summary>
        /// Always mounted here; Android reports the storage's current state.
        /// </summary>
        public static string ExternalStorageState => MediaMounted;
        public static Java.IO.File GetExternalStoragePublicDirectory(string type) => new Java.IO.File(Path.Combine(Android.Host.Device.ExternalStorageDir, type));
    }

    public class PowerManager : Java.Lang.Object
    {
        internal static readonly PowerManager Instance = new PowerManager();
        /// <summary>
        /// Both are fixed at true here, where Android reports the device's screen and interactive
        /// state.
        /// </summary>
        public bool IsScreenOn => true;
        public bool IsInteractive => true;
    }

    public static class SystemClock
    {
        static readonly System.Diagnostics.Stopwatch boot = System.Diagnostics.Stopwatch.StartNew();
        public static long UptimeMillis() => boot.ElapsedMilliseconds;
        /// <summary>
        /// Equal to UptimeMillis here and counted from the first use of this class; on Android both
        /// count from boot and only this one includes deep sleep.
        /// </summary>
        public static long ElapsedRealtime() => boot.ElapsedMilliseconds;
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object, Android.OS.IParcelable
    {
        readonly string text;

        Uri(string text) { this.text = text; }

        public static Uri Parse(string uriString) => new Uri(uriString);
        public static Uri FromFile(Java.IO.File file) => new Uri("file://" + string.Join("/", file.AbsolutePath.Split('/').Select(System.Uri.EscapeDataString)));

        int SchemeEnd => text.IndexOf(':');
        public string Scheme => SchemeEnd > 0 ? text.Substring(0, SchemeEnd) : null;

        string RawPath
        {
            get
            {
                var rest = text.Substring(SchemeEnd + 1);
                if (rest.StartsWith("//"))
                {
                    rest = rest.Substring(2);
                    int slash = rest.IndexOf('/');
                    rest = slash < 0 ? "" : rest.Substring(slash);
                }
                int cut = rest.IndexOfAny(new[] { '?', '#' });
                return cut < 0 ? rest : rest.Substring(0, cut);
            }
        }

        public string Authority
        {
            get
            {
                var rest = text.Substring(SchemeEnd + 1);
                if (!rest.StartsWith("//"))
                    return null;
                rest = rest.Substring(2);
                int end = rest.IndexOfAny(new[] { '/', '?', '#' });
                return end < 0 ? rest : rest.Substring(0, end);
            }
        }

        public string Host => Authority?.Split('@').Last().Split(':')[0];
        public string Path => System.Uri.UnescapeDataString(RawPath);
        public IList<string> PathSegments => Path.Split('/', StringSplitOptions.RemoveEmptyEntries);
        public string LastPathSegment => PathSegments.LastOrDefault();
        public string Query
        {
            get
            {
                int q = text.IndexOf('?');
                if (q < 0)
                    return null;
                int h = text.IndexOf('#', q);
                return System.Uri.UnescapeDataString(h < 0 ? text.Substring(q + 1) : text.Substring(q + 1, h - q - 1));
            }
        }

        /// <summary>
        /// The whole query is unescaped before it is split on &amp; and =, so an escaped &amp; or =
        /// inside a value splits it here; Android splits the raw query and decodes only the value
        /// it finds.
        /// </summary>
        public string GetQueryParameter(string key) => Query?.Split('&').Select(p => p.Split('=', 2)).Where(p => p[0] == key).Select(p => p.Length > 1 ? p[1] : "").FirstOrDefault();

        public override string ToString() => text;
        public override bool Equals(object obj) => obj is Uri u && u.text == text;
        public override int GetHashCode() => text.GetHashCode();
    }
}

namespace Android.Database
{
    public interface ICursor : IJavaObject, IDisposable
    {
        int Count { get; }
        int Position { get; }
        int ColumnCount { get; }
        string[] GetColumnNames();
        bool IsAfterLast { get; }
        bool MoveToFirst();
        bool MoveToNext();
        bool MoveToPosition(int position);
        int GetColumnIndex(string columnName);
        int GetColumnIndexOrThrow(string columnName);
        string GetString(int columnIndex);
        int GetInt(int columnIndex);
        long GetLong(int columnIndex);
        bool IsNull(int columnIndex);
        void Close();
    }

    public class MatrixCursor : Java.Lang.Object, ICursor
    {
        readonly string[] columns;
        readonly List<object[]> rows = new List<object[]>();
        int position = -1;

        public MatrixCursor(string[] columnNames) { columns = columnNames; }

        /// <summary>
        /// The row is added without checking its length, while Android's MatrixCursor throws
        /// IllegalArgumentException when it differs from the column count.
        /// </summary>
        public void AddRow(object[] columnValues) => rows.Add(columnValues);
        public int Count => rows.Count;
        public int Position => position;
        public int ColumnCount => columns.Length;
        public string[] GetColumnNames() => columns;
        public bool IsAfterLast => position >= rows.Count;
        public bool MoveToPosition(int p)
        {
            position = Math.Max(-1, Math.Min(p, rows.Count));
            return position >= 0 && position < rows.Count;
        }

        public bool MoveToFirst() => MoveToPosition(0);
        public bool MoveToNext() => MoveToPosition(position + 1);
        public int GetColumnIndex(string columnName) => Array.IndexOf(columns, columnName);
        public int GetColumnIndexOrThrow(string columnName)
        {
            int i = GetColumnIndex(columnName);
            return i >= 0 ? i : throw new Java.Lang.IllegalArgumentException("column '" + columnName + "' does not exist");
        }

        object Cell(int column)
        {
            if (position < 0 || position >= rows.Count)
                throw new Java.Lang.IndexOutOfBoundsException("Index " + position + " requested, with a size of " + rows.Count);
            return rows[position][column];
        }

        public string GetString(int columnIndex) => Cell(columnIndex)?.ToString();
        public int GetInt(int columnIndex) => Convert.ToInt32(Cell(columnIndex) ?? 0);
        public long GetLong(int columnIndex) => Convert.ToInt64(Cell(columnIndex) ?? 0);
        public bool IsNull(int columnIndex) => Cell(columnIndex) == null;
        public void Close() { }
    }
}

namespace Android.Provider
{
    public static class MediaStore
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
        public const string ActionVideoCapture = "android.media.action.VIDEO_CAPTURE";
        public const string ExtraOutput = "output";

        public static class MediaColumns
        {
            public const string Data = "_data";
            public const string DisplayName = "_display_name";
            public const string MimeType = "mime_type";
            public const string Size = "_size";
            public const string Title = "title";
        }

        public static class Images
        {
            public static class Media
            {
                public static Android.Net.Uri ExternalContentUri => Android.Net.Uri.Parse("content://media/external/images/media");
                public const string ContentType = "vnd.android.cursor.dir/image";
            }
        }
    }
}
