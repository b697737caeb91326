// Stand-in for Java.Lang.Object of Mono.Android: the root of every Java and Android type, and the managed peer of a Java object.
using System;
using Android.Runtime;

namespace Java.Lang
{
    public partial class Object : IJavaObject, IDisposable
    {
        internal static IntPtr java_class_handle;
        IntPtr handle;
        // A binding peer wraps a Java object held in the handle table; any other object is its own Java object.
        readonly bool isPeer;

        public Object() { }

        protected Object(IntPtr handle, JniHandleOwnership transfer)
        {
            isPeer = true;
            SetHandle(handle, transfer);
        }

        public IntPtr Handle
        {
            get
            {
                // An object that is not a peer gets its handle only when Handle is first read,
                // whereas in Mono.Android the constructor creates the Java instance.
                if (handle == IntPtr.Zero && !isPeer)
                    handle = JniHandles.BindSelf(this);
                return handle;
            }
        }

        protected virtual IntPtr ThresholdClass => JNIEnv.FindClass("java/lang/Object", ref java_class_handle);

        protected virtual System.Type ThresholdType => typeof(Object);

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            handle = JniHandles.BindPeer(this, value, transfer);
        }

        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            return (T)JniHandles.GetPeer(handle, transfer, typeof(T));
        }

        public void Dispose()
        {
            Dispose(true);
            JniHandles.Unbind(this, handle);
            handle = IntPtr.Zero;
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing) { }

        public static implicit operator Object(string value) => new String(value);
        public static implicit operator Object(int value) => new Integer(value);
    }

    public sealed class String : Object
    {
        readonly string value;
        public String(string value) { this.value = value; }
        public override string ToString() => value;
    }

    public sealed class Integer : Object
    {
        readonly int value;
        public Integer(int value) { this.value = value; }
        public int IntValue() => value;
        public override string ToString() => value.ToString();
    }

    public abstract class Enum : Object
    {
        protected Enum(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }
}

namespace Android.Runtime
{
    public interface IJavaObject
    {
        IntPtr Handle { get; }
    }

    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
        TransferGlobalRef = 2,
    }
}
