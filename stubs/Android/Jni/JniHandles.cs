// Stand-in for the Java VM behind JNI: a handle table of Java objects, and the registry of the managed stand-ins of Java classes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Metadata;
using System.Reflection.PortableExecutable;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace Android.Runtime
{
    /// <summary>
    /// Marks a managed class as the stand-in of the Java class with the given JNI name
    /// (for example "com/example/Outer$Inner"). FindClass resolves JNI names to these classes;
    /// Java methods resolve to their public members by name (or its PascalCase form, "&lt;init&gt;" for
    /// constructors) and by the JNI signature.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class JavaClassStandInAttribute : Attribute
    {
        public JavaClassStandInAttribute(string jniName) { JniName = jniName; }
        public string JniName { get; }
    }

    /// <summary>A Java class: its JNI name and the managed type that stands in for it.</summary>
    sealed class JavaClass
    {
        public string Name;
        public Type Type;
    }

    /// <summary>A method or field ID: the member it resolved to and its parsed signature.</summary>
    sealed class JavaMember
    {
        public string Name;
        public MemberInfo Member;
        public string[] Params;
    }

    static class JniHandles
    {
        sealed class Entry
        {
            public object Target;
            public int Refs;
            public Java.Lang.Object Peer;
        }

        static readonly object gate = new object();
        static readonly Dictionary<IntPtr, Entry> entries = new Dictionary<IntPtr, Entry>();
        static readonly Dictionary<object, IntPtr> handles = new Dictionary<object, IntPtr>(ReferenceEqualityComparer.Instance);
        static readonly Dictionary<string, IntPtr> classes = new Dictionary<string, IntPtr>();
        static readonly Dictionary<string, Type> standIns = new Dictionary<string, Type>
        {
            { "java/lang/Object", typeof(object) },
            { "java/lang/String", typeof(string) },
        };
        static readonly Dictionary<string, Type> bindings = new Dictionary<string, Type>();
        static readonly HashSet<Assembly> scanned = new HashSet<Assembly>();
        static bool baseDirectoryLoaded;
        static long next = 0x1000;

        // References: one handle per Java object, counting the references handed out.

        public static IntPtr NewRef(object target)
        {
            if (target == null)
                return IntPtr.Zero;
            lock (gate)
            {
                // Unlike JNI, where each new reference is a separate handle that is freed on its
                // own, every reference to one object here shares one handle and one count.
                // DeleteRef frees the handle only after it has been called once for each reference
                // handed out.
                if (!handles.TryGetValue(target, out IntPtr h))
                {
                    h = (IntPtr)(next += 8);
                    handles[target] = h;
                    entries[h] = new Entry { Target = target };
                }
                entries[h].Refs++;
                return h;
            }
        }

        public static IntPtr AddRef(IntPtr h)
        {
            return h == IntPtr.Zero ? h : NewRef(Target(h));
        }

        public static void DeleteRef(IntPtr h)
        {
            lock (gate)
            {
                if (h == IntPtr.Zero || !entries.TryGetValue(h, out Entry e) || --e.Refs > 0)
                    return;
                entries.Remove(h);
                handles.Remove(e.Target);
            }
        }

        public static object Target(IntPtr h)
        {
            if (h == IntPtr.Zero)
                return null;
            lock (gate)
            {
                if (!entries.TryGetValue(h, out Entry e))
                    throw new ArgumentException("Invalid JNI handle 0x" + h.ToString("x"));
                return e.Target;
            }
        }

        // Peers: the managed wrapper of a Java object.

        public static IntPtr BindSelf(Java.Lang.Object self)
        {
            IntPtr h = NewRef(self);
            lock (gate)
                entries[h].Peer = self;
            return h;
        }

        public static IntPtr BindPeer(Java.Lang.Object peer, IntPtr h, JniHandleOwnership transfer)
        {
            if (h == IntPtr.Zero)
                return h;
            if (transfer == JniHandleOwnership.DoNotTransfer)
                AddRef(h);
            lock (gate)
                entries[h].Peer = peer;
            return h;
        }

        public static void Unbind(Java.Lang.Object peer, IntPtr h)
        {
            lock (gate)
            {
                if (h == IntPtr.Zero || !entries.TryGetValue(h, out Entry e))
                    return;
                if (e.Peer == peer)
                    e.Peer = null;
            }
            DeleteRef(h);
        }

        public static object GetPeer(IntPtr h, JniHandleOwnership transfer, Type type)
        {
            if (h == IntPtr.Zero)
                return null;
            object target = Target(h);
            Java.Lang.Object peer;
            lock (gate)
                peer = entries[h].Peer;
            if (peer != null && type.IsInstanceOfType(peer))
            {
                if (transfer != JniHandleOwnership.DoNotTransfer)
                    DeleteRef(h);
                return peer;
            }
            Type binding = BindingType(JniName(target.GetType()));
            if (binding != null && type.IsAssignableFrom(binding))
                type = binding;
            ConstructorInfo ctor = type.IsAbstract ? null : type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                null, new[] { typeof(IntPtr), typeof(JniHandleOwnership) }, null);
            if (ctor == null)
                throw new InvalidCastException("Cannot wrap Java " + JniName(target.GetType()) + " as " + type.FullName);
            return ctor.Invoke(new object[] { h, transfer });
        }

        // Classes: JNI names resolved to managed stand-ins, and to binding types by their [Register].

        public static IntPtr FindClass(string name)
        {
            lock (gate)
            {
                if (classes.TryGetValue(name, out IntPtr h))
                    return h;
            }
            Type type = Lookup(standIns, name) ?? throw new TypeLoadException("java.lang.NoClassDefFoundError: " + name);
            IntPtr found = NewRef(new JavaClass { Name = name, Type = type });
            lock (gate)
                classes[name] = found;
            return found;
        }

        public static Type BindingType(string name)
        {
            return Java.Interop.TypeManager.Lookup(name) ?? Lookup(bindings, name);
        }

        /// <summary>The JNI name of a managed type: its stand-in or [Register] name, else its namespace and name in JNI form.</summary>
        public static string JniName(Type t)
        {
            if (t == typeof(string))
                return "java/lang/String";
            if (t == typeof(object))
                return "java/lang/Object";
            var standIn = t.GetCustomAttribute<JavaClassStandInAttribute>(false);
            if (standIn != null)
                return standIn.JniName;
            var register = t.GetCustomAttribute<RegisterAttribute>(false);
            if (register != null)
                return register.Name;
            if (t.IsNested)
                return JniName(t.DeclaringType) + "$" + t.Name;
            return (t.Namespace == null ? "" : t.Namespace.ToLowerInvariant().Replace('.', '/') + "/") + t.Name;
        }

        static Type Lookup(Dictionary<string, Type> map, string name)
        {
            lock (gate)
            {
                ScanLoaded();
                if (!map.ContainsKey(name) && !baseDirectoryLoaded)
                {
                    baseDirectoryLoaded = true;
                    LoadBaseDirectory();
                    ScanLoaded();
                }
                return map.TryGetValue(name, out Type t) ? t : null;
            }
        }

        static void ScanLoaded()
        {
            string self = typeof(JniHandles).Assembly.GetName().Name;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (!scanned.Add(a) || a.IsDynamic || (a != typeof(JniHandles).Assembly && !a.GetReferencedAssemblies().Any(r => r.Name == self)))
                    continue;
                Type[] types;
                try { types = a.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (Type t in types)
                {
                    var standIn = t.GetCustomAttribute<JavaClassStandInAttribute>(false);
                    if (standIn != null)
                        standIns[standIn.JniName] = t;
                    var register = t.IsClass || t.IsInterface ? t.GetCustomAttribute<RegisterAttribute>(false) : null;
                    if (register != null)
                        bindings[register.Name] = t;
                }
            }
        }

        /// <summary>Loads the assemblies beside the app that reference this one; a stand-in may be referenced by nothing that is loaded.</summary>
        static void LoadBaseDirectory()
        {
            string self = typeof(JniHandles).Assembly.GetName().Name;
            var loaded = new HashSet<string>(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetName().Name));
            foreach (string path in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
            {
                try
                {
                    using (var pe = new PEReader(File.OpenRead(path)))
                    {
                        if (!pe.HasMetadata)
                            continue;
                        MetadataReader md = pe.GetMetadataReader();
                        if (!md.IsAssembly || loaded.Contains(md.GetString(md.GetAssemblyDefinition().Name))
                            || !md.AssemblyReferences.Any(r => md.GetString(md.GetAssemblyReference(r).Name) == self))
                            continue;
                    }
                    Assembly.Load(AssemblyName.GetAssemblyName(path));
                }
                catch (BadImageFormatException) { }
            }
        }

        // Members: method and field IDs, resolved by name and JNI signature.

        public static IntPtr GetMember(IntPtr classRef, string name, string signature, bool isStatic, bool isField)
        {
            Type type = ((JavaClass)Target(classRef)).Type;
            var flags = BindingFlags.Public | (isStatic ? BindingFlags.Static : BindingFlags.Instance);
            string pascal = char.ToUpperInvariant(name[0]) + name.Substring(1);
            MemberInfo member;
            string[] parameters = null;
            if (isField)
            {
                member = (MemberInfo)type.GetField(name, flags) ?? type.GetProperty(name, flags)
                    ?? (MemberInfo)type.GetField(pascal, flags) ?? type.GetProperty(pascal, flags);
            }
            else
            {
                string returns;
                parameters = ParseSignature(signature, out returns);
                member = FindMethod(type, name == "<init>" ? null : name, pascal, parameters, flags);
            }
            if (member == null)
                throw new MissingMemberException("java.lang.NoSuch" + (isField ? "FieldError: " : "MethodError: ") + name + signature);
            return NewRef(new JavaMember { Name = name, Member = member, Params = parameters });
        }

        public static MethodBase FindMethod(Type type, string name, string pascal, string[] parameters, BindingFlags flags)
        {
            IEnumerable<MethodBase> candidates = name == null
                ? type.GetConstructors()
                : type.GetMethods(flags).Where(m => m.Name == name || m.Name == pascal);
            return candidates.FirstOrDefault(m =>
            {
                ParameterInfo[] p = m.GetParameters();
                return p.Length == parameters.Length && p.Select((x, i) => Matches(x.ParameterType, parameters[i])).All(b => b);
            });
        }

        /// <summary>Splits "(ILjava/lang/String;[J)Z" into "I", "Ljava/lang/String;", "[J" and returns "Z".</summary>
        public static string[] ParseSignature(string signature, out string returns)
        {
            var list = new List<string>();
            int i = 1;
            while (signature[i] != ')')
                list.Add(NextType(signature, ref i));
            i++;
            returns = NextType(signature, ref i);
            return list.ToArray();
        }

        static string NextType(string s, ref int i)
        {
            int start = i;
            while (s[i] == '[')
                i++;
            i = s[i] == 'L' ? s.IndexOf(';', i) + 1 : i + 1;
            return s.Substring(start, i - start);
        }

        static bool Matches(Type p, string d)
        {
            switch (d[0])
            {
                case 'Z': return p == typeof(bool);
                case 'B': return p == typeof(sbyte);
                case 'C': return p == typeof(char);
                case 'S': return p == typeof(short);
                case 'I': return p == typeof(int);
                case 'J': return p == typeof(long);
                case 'F': return p == typeof(float);
                case 'D': return p == typeof(double);
                case '[': return p.IsArray && Matches(p.GetElementType(), d.Substring(1));
                default: return p == typeof(object) || (!p.IsValueType && JniName(p) == d.Substring(1, d.Length - 2));
            }
        }

        // Calls: JValue arguments to managed values, results back to handles.

        public static object Invoke(IntPtr self, IntPtr memberId, JValue[] args)
        {
            var m = (JavaMember)Target(memberId);
            var method = (MethodBase)m.Member;
            return Call(() => method.Invoke(method.IsStatic ? null : Target(self), Arguments(m, args)));
        }

        public static object Construct(IntPtr memberId, JValue[] args)
        {
            var m = (JavaMember)Target(memberId);
            return Call(() => ((ConstructorInfo)m.Member).Invoke(Arguments(m, args)));
        }

        /// <summary>The second half of a two-phase creation: runs the constructor on the allocated object.</summary>
        public static void Initialize(IntPtr instance, JavaMember m, JValue[] args)
        {
            object target = Target(instance);
            Call(() => ((ConstructorInfo)m.Member).Invoke(target, Arguments(m, args)));
        }

        public static IntPtr Allocate(Type type)
        {
            return NewRef(RuntimeHelpers.GetUninitializedObject(type));
        }

        static object[] Arguments(JavaMember m, JValue[] args)
        {
            args = args ?? new JValue[0];
            if (args.Length != m.Params.Length)
                throw new ArgumentException(m.Name + " takes " + m.Params.Length + " arguments, not " + args.Length);
            var values = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                JValue v = args[i];
                switch (m.Params[i][0])
                {
                    case 'Z': values[i] = v.z; break;
                    case 'B': values[i] = v.b; break;
                    case 'C': values[i] = v.c; break;
                    case 'S': values[i] = v.s; break;
                    case 'I': values[i] = v.i; break;
                    case 'J': values[i] = v.j; break;
                    case 'F': values[i] = v.f; break;
                    case 'D': values[i] = v.d; break;
                    default: values[i] = Target(v.l); break;
                }
            }
            return values;
        }

        static object Call(Func<object> call)
        {
            try
            {
                return call();
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }
    }
}
