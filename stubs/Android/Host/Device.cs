// Stand-in for the phone itself: screen metrics, storage folders, the app's files, and what the camera, gallery and scanner return next.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Android.Host
{
    public static class Device
    {
        public static bool IsTablet { get; internal set; }
        /// <summary>
        /// Density and the pixel sizes are fixed per form factor here, while on Android they come
        /// from the actual display.
        /// </summary>
        public static float Density => IsTablet ? 2f : 3f;
        public static int WidthPixels => IsTablet ? 2560 : 1080;
        public static int HeightPixels => IsTablet ? 1600 : 1920;

        public static Assembly AppAssembly { get; internal set; }
        public static string AppDir { get; internal set; }
        public static string AssetsDir => Path.Combine(AppDir ?? AppContext.BaseDirectory, "Assets");
        public static ResourceTable Resources { get; internal set; }
        public static Android.App.Application Application { get; internal set; }
        public static string PackageName { get; internal set; } = "app";

        // What the camera, the gallery and the barcode scanner hand back next (set by the host's camera/gallery/scan commands).
        public static string NextCameraFile { get; set; }
        public static string NextGalleryFile { get; set; }
        public static string NextScanFile { get; set; }

        public static bool KeyboardShown { get; internal set; }
        public static TextWriter Log { get; set; } = TextWriter.Null;

        internal static readonly List<string> Toasts = new List<string>();
        internal static readonly List<Android.App.Dialog> Dialogs = new List<Android.App.Dialog>();
        internal static readonly List<Android.Widget.PopupWindow> Popups = new List<Android.Widget.PopupWindow>();
        internal static readonly Dictionary<string, string> MediaStore = new Dictionary<string, string>();

        public static string DataDir
        {
            get
            {
                var dir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Path.GetTempPath(), "android-host");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public static string Folder(string name)
        {
            var dir = Path.Combine(DataDir, name);
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static string ExternalStorageDir => Folder("sdcard");

        // A content:// uri for a picked file, as the media provider hands out.
        internal static string AddMedia(string path)
        {
            // The id is the store's entry count plus one, while Android's media provider hands out
            // the row id of its database.
            var uri = "content://media/external/images/media/" + (MediaStore.Count + 1);
            MediaStore[uri] = path;
            return uri;
        }

        internal static void Reset()
        {
            Toasts.Clear();
            Dialogs.Clear();
            Popups.Clear();
            KeyboardShown = false;
            NextCameraFile = NextGalleryFile = NextScanFile = null;
        }
    }
}
