// Stand-in for Android.Content: Context, Intent, dialog interfaces and the content resolver.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.Host;
using Android.OS;
using Android.Runtime;
using Android.Util;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string InputMethodService = "input_method";
        public const string LayoutInflaterService = "layout_inflater";
        public const string PowerService = "power";
        public const string WindowService = "window";

        protected Context() { }
        protected Context(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        public virtual Context ApplicationContext => Device.Application;
        public virtual Resources Resources => Resources.Instance;
        public virtual AssetManager Assets => AssetManager.Instance;
        public virtual string PackageName => Device.PackageName;
        public virtual PackageManager PackageManager => PackageManager.Instance;
        public virtual ContentResolver ContentResolver => ContentResolver.Instance;
        public virtual Java.IO.File FilesDir => new Java.IO.File(Device.DataDir);
        public virtual Java.IO.File CacheDir => new Java.IO.File(Device.Folder("cache"));
        public virtual Looper MainLooper => Looper.MainLooper;
        /// <summary>
        /// A new Theme object is returned on every call in this stub; Android returns the context's
        /// one theme.
        /// </summary>
        public virtual Resources.Theme Theme => new Resources.Theme();

        /// <summary>
        /// WindowService is declared but gives null here, as does any name not listed, whereas
        /// Android returns the window manager for it. Each call also builds a new LayoutInflater.
        /// </summary>
        public virtual Java.Lang.Object GetSystemService(string name) => name switch
        {
            InputMethodService => Android.Views.InputMethods.InputMethodManager.Instance,
            LayoutInflaterService => new Android.Views.LayoutInflater(this),
            PowerService => PowerManager.Instance,
            _ => null,
        };

        public string GetString(int resId) => Resources.GetString(resId);
        public string GetString(int resId, params Java.Lang.Object[] formatArgs) => Resources.GetString(resId, formatArgs);

        public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs) => ObtainStyledAttributes(set, attrs, 0, 0);
        /// <summary>
        /// defStyleAttr and defStyleRes are ignored in this stub; Android uses them to fill
        /// attributes the set leaves out.
        /// </summary>
        public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes) => new TypedArray(set as XmlAttributeSet, attrs);
        public TypedArray ObtainStyledAttributes(int[] attrs) => new TypedArray(null, attrs);

        public virtual void StartActivity(Intent intent) => ActivityManager.StartActivity(this, intent, -1, null);
        public void StartActivity(Type type) => StartActivity(new Intent(this, type));
        /// <summary>
        /// Empty in this stub; Android applies the theme to the context.
        /// </summary>
        public virtual void SetTheme(int resid) { }
    }

    public class ContextWrapper : Context
    {
        Context baseContext;

        public ContextWrapper(Context @base) { baseContext = @base; }
        protected ContextWrapper(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        public Context BaseContext => baseContext;
        protected virtual void AttachBaseContext(Context @base) { baseContext = @base; }
    }

    public enum ActivityFlags
    {
        ClearTop = 0x04000000, SingleTop = 0x20000000, NewTask = 0x10000000, ClearTask = 0x00008000, NoHistory = 0x40000000,
        NoAnimation = 0x00010000, ReorderToFront = 0x00020000, ClearWhenTaskReset = 0x00080000, GrantReadUriPermission = 1,
    }

    public class Intent : Java.Lang.Object, IParcelable
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionPick = "android.intent.action.PICK";
        public const string ActionGetContent = "android.intent.action.GET_CONTENT";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraTitle = "android.intent.extra.TITLE";
        public const string ExtraStream = "android.intent.extra.STREAM";
        public const string CategoryLauncher = "android.intent.category.LAUNCHER";

        Bundle extras;

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Intent(Context packageContext, Type type) { Component = type; }
        public Intent(Intent o)
        {
            Action = o.Action; Data = o.Data; Type = o.Type; Component = o.Component; Flags = o.Flags;
            if (o.extras != null)
                extras = new Bundle(o.extras);
        }

        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string Type { get; set; }
        public ActivityFlags Flags { get; set; }
        public Type Component { get; set; }
        public Bundle Extras => extras == null ? null : new Bundle(extras);
        public ICollection<string> Categories { get; } = new List<string>();

        Bundle E => extras ??= new Bundle();

        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetType(string type) { Type = type; return this; }
        public Intent SetData(Android.Net.Uri data) { Data = data; return this; }
        public Intent SetDataAndType(Android.Net.Uri data, string type) { Data = data; Type = type; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent AddCategory(string category) { Categories.Add(category); return this; }
        public Intent SetClass(Context packageContext, Type type) { Component = type; return this; }

        public Intent PutExtra(string name, string value) { E.PutString(name, value); return this; }
        public Intent PutExtra(string name, int value) { E.PutInt(name, value); return this; }
        public Intent PutExtra(string name, long value) { E.PutLong(name, value); return this; }
        public Intent PutExtra(string name, bool value) { E.PutBoolean(name, value); return this; }
        public Intent PutExtra(string name, double value) { E.PutDouble(name, value); return this; }
        public Intent PutExtra(string name, string[] value) { E.PutStringArray(name, value); return this; }
        public Intent PutExtra(string name, IParcelable value) { E.PutParcelable(name, value); return this; }
        public Intent PutExtra(string name, Bundle value) { E.PutBundle(name, value); return this; }
        public Intent PutExtras(Bundle bundle) { E.PutAll(bundle); return this; }

        public bool HasExtra(string name) => extras != null && extras.ContainsKey(name);
        public string GetStringExtra(string name) => extras?.GetString(name);
        public int GetIntExtra(string name, int defaultValue) => extras == null ? defaultValue : extras.GetInt(name, defaultValue);
        public long GetLongExtra(string name, long defaultValue) => extras == null ? defaultValue : extras.GetLong(name, defaultValue);
        public bool GetBooleanExtra(string name, bool defaultValue) => extras == null ? defaultValue : extras.GetBoolean(name, defaultValue);
        public double GetDoubleExtra(string name, double defaultValue) => extras == null ? defaultValue : extras.GetDouble(name, defaultValue);
        public string[] GetStringArrayExtra(string name) => extras?.GetStringArray(name);
        public Java.Lang.Object GetParcelableExtra(string name) => extras?.GetParcelable(name);
        public Bundle GetBundleExtra(string name) => extras?.GetBundle(name);

        public static Intent CreateChooser(Intent target, string title) => new Intent(ActionChooser).PutExtra(ExtraIntent, target).PutExtra(ExtraTitle, title);

        public override string ToString() => "Intent { " + (Action != null ? "act=" + Action + " " : "") + (Component != null ? "cmp=" + Component.Name + " " : "") + "}";
    }

    public interface IDialogInterface : IJavaObject
    {
        void Cancel();
        void Dismiss();
    }

    public interface IDialogInterfaceOnClickListener : IJavaObject
    {
        void OnClick(IDialogInterface dialog, int which);
    }

    public interface IDialogInterfaceOnDismissListener : IJavaObject
    {
        void OnDismiss(IDialogInterface dialog);
    }

    public interface IDialogInterfaceOnCancelListener : IJavaObject
    {
        void OnCancel(IDialogInterface dialog);
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }

    public enum DialogButtonType
    {
        Positive = -1, Negative = -2, Neutral = -3,
    }

    public class ContentResolver : Java.Lang.Object
    {
        internal static readonly ContentResolver Instance = new ContentResolver();

        internal static string FilePath(Android.Net.Uri uri)
        {
            if (uri == null)
                return null;
            if (uri.Scheme == "file")
                return uri.Path;
            return Device.MediaStore.TryGetValue(uri.ToString(), out var path) ? path : null;
        }

        public Android.Database.ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
        {
            var path = FilePath(uri);
            if (path == null)
                return null;
            // A null projection gives only the data, display name and MIME type columns in this
            // stub, where Android returns all the provider's columns; selection, its arguments and
            // sortOrder are ignored, and a single row is always returned.
            var columns = projection ?? new[] { Android.Provider.MediaStore.MediaColumns.Data, Android.Provider.MediaStore.MediaColumns.DisplayName, Android.Provider.MediaStore.MediaColumns.MimeType };
            var cursor = new Android.Database.MatrixCursor(columns);
            cursor.AddRow(columns.Select(c => (object)(c switch
            {
                Android.Provider.MediaStore.MediaColumns.Data => path,
                Android.Provider.MediaStore.MediaColumns.DisplayName => Path.GetFileName(path),
                Android.Provider.MediaStore.MediaColumns.MimeType => GetType(uri),
                Android.Provider.MediaStore.MediaColumns.Size => new FileInfo(path).Length.ToString(),
                _ => null,
            })).ToArray());
            return cursor;
        }

        public Stream OpenInputStream(Android.Net.Uri uri) => System.IO.File.OpenRead(FilePath(uri) ?? throw new Java.IO.IOException("No content provider: " + uri));

        /// <summary>
        /// The type is guessed from the file extension for only five extensions in this stub, and
        /// any other gives null; Android asks the content provider for it.
        /// </summary>
        public string GetType(Android.Net.Uri uri) => Path.GetExtension(FilePath(uri) ?? "").ToLowerInvariant() switch
        {
            ".jpg" or ".jpeg" => "image/jpeg", ".png" => "image/png", ".gif" => "image/gif", ".pdf" => "application/pdf", ".mp4" => "video/mp4",
            _ => null,
        };
    }
}

namespace Android.Content.PM
{
    public class PackageManager : Java.Lang.Object
    {
        internal static readonly PackageManager Instance = new PackageManager();
        public const string FeatureCamera = "android.hardware.camera";
        public const string FeatureCameraAny = "android.hardware.camera.any";

        /// <summary>
        /// Fixed answers in this stub: every camera feature and the touchscreen are reported
        /// present and everything else absent, whereas Android reports what the device has.
        /// </summary>
        public bool HasSystemFeature(string name) => name.StartsWith("android.hardware.camera") || name == "android.hardware.touchscreen";
    }

    public enum ScreenOrientation
    {
        Unspecified = -1, Landscape = 0, Portrait = 1, User = 2, Behind = 3, Sensor = 4, Nosensor = 5, SensorLandscape = 6,
        SensorPortrait = 7, ReverseLandscape = 8, ReversePortrait = 9, FullSensor = 10, Locked = 14,
    }

    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80, ScreenSize = 0x400, KeyboardHidden = 0x20, Keyboard = 0x10, Locale = 4,
    }
}
