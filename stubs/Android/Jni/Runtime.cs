// Stand-in for the binding runtime of Mono.Android: JValue, [Register], JNINativeWrapper, ResourceIdManager and Java.Interop.TypeManager.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Android.Runtime
{
    /// <summary>One JNI argument: a primitive or a handle, all sharing the same storage.</summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct JValue
    {
        [FieldOffset(0)] internal bool z;
        [FieldOffset(0)] internal sbyte b;
        [FieldOffset(0)] internal char c;
        [FieldOffset(0)] internal short s;
        [FieldOffset(0)] internal int i;
        [FieldOffset(0)] internal long j;
        [FieldOffset(0)] internal float f;
        [FieldOffset(0)] internal double d;
        [FieldOffset(0)] internal IntPtr l;

        public JValue(bool value) : this() { z = value; }
        public JValue(int value) : this() { i = value; }
        public JValue(long value) : this() { j = value; }
        public JValue(float value) : this() { f = value; }
        public JValue(double value) : this() { d = value; }
        public JValue(IntPtr value) : this() { l = value; }
        public JValue(IJavaObject value) : this() { l = value == null ? IntPtr.Zero : value.Handle; }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Constructor | AttributeTargets.Method
        | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name) { Name = name; }

        public RegisterAttribute(string name, string signature, string connector) : this(name)
        {
            Signature = signature;
            Connector = connector;
        }

        public string Name { get; }
        public string Signature { get; set; }
        public string Connector { get; set; }
        public bool DoNotGenerateAcw { get; set; }
    }

    public static class JNINativeWrapper
    {
        /// <summary>Wraps a callback that Java calls into; without a Java VM to unwind into, the delegate serves as is.</summary>
        public static Delegate CreateDelegate(Delegate dlg)
        {
            return dlg ?? throw new ArgumentNullException(nameof(dlg));
        }
    }

    public static class ResourceIdManager
    {
        /// <summary>Resource ids here are the designers' own values; there are no library ids to merge.</summary>
        public static void UpdateIdValues() { }
    }
}

namespace Java.Interop
{
    public static class TypeManager
    {
        static readonly List<KeyValuePair<string, Converter<string, Type>>> packages = new List<KeyValuePair<string, Converter<string, Type>>>();

        /// <summary>Registers, per Java package, a lookup from a JNI class name to its binding type.</summary>
        public static void RegisterPackages(string[] packageNames, Converter<string, Type>[] lookups)
        {
            lock (packages)
            {
                for (int i = 0; i < packageNames.Length; i++)
                    packages.Add(new KeyValuePair<string, Converter<string, Type>>(packageNames[i], lookups[i]));
            }
        }

        /// <summary>Finds "javaType:ManagedType, Assembly" among the mappings and returns the managed part, or null.</summary>
        public static string LookupTypeMapping(string[] mappings, string javaType)
        {
            string prefix = javaType + ":";
            foreach (string mapping in mappings)
            {
                if (mapping.StartsWith(prefix, StringComparison.Ordinal))
                    return mapping.Substring(prefix.Length);
            }
            return null;
        }

        internal static Type Lookup(string javaType)
        {
            lock (packages)
            {
                foreach (var package in packages)
                {
                    Type type = javaType.StartsWith(package.Key + "/", StringComparison.Ordinal) ? package.Value(javaType) : null;
                    if (type != null)
                        return type;
                }
            }
            return null;
        }
    }
}
