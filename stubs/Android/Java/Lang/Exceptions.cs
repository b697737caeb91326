// Stand-in for the Java runtime pieces of Mono.Android beyond Java.Lang.Object: Java exceptions, JavaSystem, Java.IO.File, and the using-only namespaces.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Java.Lang
{
    public class Throwable : System.Exception
    {
        public Throwable() { }
        public Throwable(string message) : base(message) { }
        public Throwable(string message, System.Exception inner) : base(message, inner) { }
    }

    public class Exception : Throwable
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
        public Exception(string message, System.Exception inner) : base(message, inner) { }
    }

    public class RuntimeException : Exception
    {
        public RuntimeException() { }
        public RuntimeException(string message) : base(message) { }
        public RuntimeException(string message, System.Exception inner) : base(message, inner) { }
    }

    public class IllegalStateException : RuntimeException
    {
        public IllegalStateException(string message) : base(message) { }
    }

    public class IllegalArgumentException : RuntimeException
    {
        public IllegalArgumentException(string message) : base(message) { }
    }

    public class IndexOutOfBoundsException : RuntimeException
    {
        public IndexOutOfBoundsException(string message) : base(message) { }
    }

    public interface ICharSequence : IEnumerable<char>
    {
        int Length();
        char CharAt(int index);
        string ToString();
    }

    public interface IRunnable : Android.Runtime.IJavaObject
    {
        void Run();
    }

    public class Runnable : Object, IRunnable
    {
        readonly Action action;
        public Runnable(Action action) { this.action = action; }
        public void Run() => action();
    }

    public static class JavaSystem
    {
        /// <summary>
        /// Runs a .NET garbage collection of the managed heap instead of asking a Java runtime to
        /// collect.
        /// </summary>
        public static void Gc() => GC.Collect();
        public static long CurrentTimeMillis() => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string path) { Path = path; }
        public File(File dir, string name) : this(System.IO.Path.Combine(dir.Path, name)) { }
        public File(string dirPath, string name) : this(System.IO.Path.Combine(dirPath, name)) { }

        public string Path { get; }
        public string AbsolutePath => System.IO.Path.GetFullPath(Path);
        /// <summary>
        /// Gives the absolute path without resolving symbolic links, unlike Java's
        /// getCanonicalPath.
        /// </summary>
        public string CanonicalPath => AbsolutePath;
        public string Name => System.IO.Path.GetFileName(Path);
        public string Parent => System.IO.Path.GetDirectoryName(Path);
        public File ParentFile => Parent == null ? null : new File(Parent);
        public File AbsoluteFile => new File(AbsolutePath);
        public bool IsDirectory => Directory.Exists(Path);
        public bool IsFile => System.IO.File.Exists(Path);
        public bool Exists() => IsDirectory || IsFile;
        public long Length() => IsFile ? new FileInfo(Path).Length : 0;
        public override string ToString() => Path;

        public bool Mkdirs()
        {
            if (Exists())
                return false;
            Directory.CreateDirectory(Path);
            return true;
        }

        public bool Delete()
        {
            if (IsFile)
                System.IO.File.Delete(Path);
            else if (IsDirectory && !Directory.EnumerateFileSystemEntries(Path).Any())
                Directory.Delete(Path);
            else
                return false;
            return true;
        }

        public File[] ListFiles() => IsDirectory ? Directory.GetFileSystemEntries(Path).Select(p => new File(p)).ToArray() : null;
    }

    public class IOException : Java.Lang.Exception
    {
        public IOException(string message) : base(message) { }
    }
}

// Namespaces the code names only in using lines: each holds one small type.
namespace Java.Lang.Ref
{
    public class WeakReference : Java.Lang.Object
    {
        readonly System.WeakReference target;
        public WeakReference(Java.Lang.Object referent) { target = new System.WeakReference(referent); }
        public Java.Lang.Object Get() => target.Target as Java.Lang.Object;
    }
}

namespace Java.Net
{
    public class URL : Java.Lang.Object
    {
        readonly System.Uri uri;
        /// <summary>
        /// A malformed spec throws System.UriFormatException here rather than Java's
        /// MalformedURLException.
        /// </summary>
        public URL(string spec) { uri = new System.Uri(spec); }
        public override string ToString() => uri.ToString();
    }
}

namespace Java.Util.Concurrent.Atomic
{
    public class AtomicBoolean : Java.Lang.Object
    {
        int value;
        public AtomicBoolean(bool initialValue) { value = initialValue ? 1 : 0; }
        public bool Get() => System.Threading.Volatile.Read(ref value) != 0;
        public void Set(bool newValue) => System.Threading.Volatile.Write(ref value, newValue ? 1 : 0);
    }
}

namespace Android.Animation
{
    public abstract class Animator : Java.Lang.Object
    {
    }
}

namespace Android.Preferences
{
    public class PreferenceManager : Java.Lang.Object
    {
    }
}
