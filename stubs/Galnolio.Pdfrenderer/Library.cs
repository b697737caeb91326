// Stand-in for the PDF renderer's LibraryLoader and MuPDFCore: loading libmupdf from a path, and opening a PDF document with it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Android.Content;

namespace Galnolio.Pdfrenderer
{
    public static class LibraryLoader
    {
        static readonly HashSet<string> loaded = new HashSet<string>();

        // Loads the native library at the path (System.load); the only library this stand-in can load is its placeholder file.
        public static void TryLoadLibrary(string path)
        {
            byte[] library;
            using (var s = typeof(LibraryLoader).Assembly.GetManifestResourceStream("libmupdf.so.placeholder"))
            using (var m = new MemoryStream())
            {
                s.CopyTo(m);
                library = m.ToArray();
            }
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                throw new Java.Lang.RuntimeException("dlopen failed: library \"" + path + "\" not found");
            if (!File.ReadAllBytes(path).SequenceEqual(library))
                throw new Java.Lang.RuntimeException("dlopen failed: \"" + path + "\" is not libmupdf");
            lock (loaded)
                loaded.Add(Path.GetFullPath(path));
        }

        internal static bool IsLoaded(string path)
        {
            lock (loaded)
                return !string.IsNullOrEmpty(path) && loaded.Contains(Path.GetFullPath(path));
        }
    }

    public class MuPDFCore : Java.Lang.Object
    {
        readonly int pageCount;
        bool destroyed;

        public MuPDFCore(Context context, string filename, string libraryPath)
        {
            if (!LibraryLoader.IsLoaded(libraryPath))
                throw new Java.Lang.Exception("Cannot open document: libmupdf is not loaded from " + libraryPath);
            byte[] data;
            try
            {
                data = File.ReadAllBytes(filename);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException)
            {
                throw new Java.Lang.Exception("Cannot open document: " + filename, e);
            }
            pageCount = CountPages(data);
            if (pageCount <= 0)
                throw new Java.Lang.Exception("Cannot open document: " + filename + " is not a PDF with pages");
        }

        public int CountPages()
        {
            if (destroyed)
                throw new Java.Lang.IllegalStateException("the document is closed");
            return pageCount;
        }

        public void OnDestroy() => destroyed = true;

        // The page count of the page tree's root (/Type /Pages with the largest /Count), else the number of /Type /Page objects.
        static int CountPages(byte[] data)
        {
            var text = Encoding.Latin1.GetString(data);
            if (!text.StartsWith("%PDF-"))
                return 0;
            int tree = 0, pages = 0;
            // Only objects written out as plain "N G obj … endobj" text are scanned. Objects
            // packed into compressed object streams are skipped, so such a file can count no pages
            // here and fail to open, whereas MuPDF reads those streams.
            foreach (Match obj in Regex.Matches(text, @"\d+\s+\d+\s+obj\b(.*?)\bendobj", RegexOptions.Singleline))
            {
                var body = obj.Groups[1].Value;
                int stream = body.IndexOf("stream", StringComparison.Ordinal);
                if (stream >= 0)
                    body = body.Substring(0, stream);
                if (Regex.IsMatch(body, @"/Type\s*/Pages\b") && Regex.Match(body, @"/Count\s+(\d+)") is Match count && count.Success)
                    tree = Math.Max(tree, int.Parse(count.Groups[1].Value));
                else if (Regex.IsMatch(body, @"/Type\s*/Page\b"))
                    pages++;
            }
            return tree > 0 ? tree : pages;
        }
    }
}
