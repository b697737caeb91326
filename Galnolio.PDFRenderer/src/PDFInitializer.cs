/*
 * Extracts the embedded native library into app storage, loads it, and records its path in
 * LibraryPath, which PDFPreview requires to be non-empty; Initialize must run before any preview
 * is built.
 */
using System;
using System.IO;
using System.Reflection;

using Android.Content;
using Android.App;
using Android.Widget;
using Android.Util;
using Android.OS;

using Java.Util.Concurrent.Atomic;

using Galnolio.Pdfrenderer;

namespace Galnolio.PDFRenderer
{
	public static class PDFInitializer
	{
		internal static String LibraryPath{get; set;}

		public static bool Initialize(Context context)
		{
			try
			{
				// The target path is the files directory, then lib/, then the device's primary
				// ABI, then the library file name.
				var outPath = context.FilesDir.AbsolutePath + "/lib/" + Build.CpuAbi + "/libmupdf.so";
				CopyLibrary (context, outPath);

				LibraryLoader.TryLoadLibrary(outPath);

				LibraryPath = outPath;
			}
			catch (Exception)
			{
				// Any failure while copying or loading falls back to the cache directory, using
				// the same folder layout.
				try
				{
					var outPath = context.CacheDir.AbsolutePath + "/lib/" + Build.CpuAbi + "/libmupdf.so";
					CopyLibrary (context, outPath);

					LibraryLoader.TryLoadLibrary(outPath);

					LibraryPath = outPath;
				}
				catch (Exception)
				{
					LibraryPath = string.Empty;

					return false;
				}
			}

			return true;
		}

		private static void CopyLibrary (Context context, string destinationPath)
		{
			Directory.CreateDirectory (Path.GetDirectoryName (destinationPath));

			using (var libraryStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("libmupdf.so"))
			{
				using (FileStream outStream = new FileStream (destinationPath, FileMode.Create))
				{
					libraryStream.CopyTo(outStream);
				}
			}
		}
	}
}
