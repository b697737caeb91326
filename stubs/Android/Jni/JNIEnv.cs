// Stand-in for Android.Runtime.JNIEnv of Mono.Android: JNI calls dispatched to the managed stand-ins of the Java classes.
using System;
using System.Reflection;

namespace Android.Runtime
{
    public static class JNIEnv
    {
        public static IntPtr FindClass(string classname)
        {
            return JniHandles.AddRef(JniHandles.FindClass(classname));
        }

        public static IntPtr FindClass(string classname, ref IntPtr cachedJniClassHandle)
        {
            if (cachedJniClassHandle == IntPtr.Zero)
                cachedJniClassHandle = JniHandles.FindClass(classname);
            return cachedJniClassHandle;
        }

        public static IntPtr GetMethodID(IntPtr kls, string name, string signature) => JniHandles.GetMember(kls, name, signature, false, false);

        public static IntPtr GetStaticMethodID(IntPtr kls, string name, string signature) => JniHandles.GetMember(kls, name, signature, true, false);

        public static IntPtr GetStaticFieldID(IntPtr kls, string name, string signature) => JniHandles.GetMember(kls, name, signature, true, true);

        public static IntPtr GetStaticObjectField(IntPtr kls, IntPtr fieldID)
        {
            MemberInfo m = ((JavaMember)JniHandles.Target(fieldID)).Member;
            return JniHandles.NewRef(m is FieldInfo f ? f.GetValue(null) : ((PropertyInfo)m).GetValue(null));
        }

        public static void SetStaticField(IntPtr kls, IntPtr fieldID, IntPtr val)
        {
            MemberInfo m = ((JavaMember)JniHandles.Target(fieldID)).Member;
            object value = JniHandles.Target(val);
            if (m is FieldInfo f)
                f.SetValue(null, value);
            else
                ((PropertyInfo)m).SetValue(null, value);
        }

        public static IntPtr NewString(string text) => JniHandles.NewRef(text);

        public static string GetString(IntPtr value, JniHandleOwnership transfer)
        {
            string text = JniHandles.Target(value)?.ToString();
            if (transfer != JniHandleOwnership.DoNotTransfer)
                DeleteLocalRef(value);
            return text;
        }

        public static void DeleteLocalRef(IntPtr jobject) => JniHandles.DeleteRef(jobject);

        public static IntPtr ToLocalJniHandle(IJavaObject value) => value == null ? IntPtr.Zero : JniHandles.AddRef(value.Handle);

        public static IntPtr NewObject(IntPtr jclass, IntPtr jmethod, params JValue[] parms) => JniHandles.NewRef(JniHandles.Construct(jmethod, parms));

        public static IntPtr CreateInstance(Type type, string signature, params JValue[] constructorParameters)
        {
            IntPtr instance = StartCreateInstance(type, signature, constructorParameters);
            FinishCreateInstance(instance, signature, constructorParameters);
            return instance;
        }

        /// <summary>Allocates the Java object of the class a managed subclass derives from; its constructor runs in FinishCreateInstance.</summary>
        public static IntPtr StartCreateInstance(Type type, string jniCtorSignature, params JValue[] constructorParameters)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                var register = t.GetCustomAttribute<RegisterAttribute>(false);
                if (register != null)
                    return JniHandles.Allocate(((JavaClass)JniHandles.Target(JniHandles.FindClass(register.Name))).Type);
            }
            throw new ArgumentException(type.FullName + " derives from no registered Java class");
        }

        public static IntPtr StartCreateInstance(IntPtr jclass, IntPtr constructorId, params JValue[] constructorParameters)
        {
            return JniHandles.Allocate(((JavaClass)JniHandles.Target(jclass)).Type);
        }

        public static void FinishCreateInstance(IntPtr instance, string jniCtorSignature, params JValue[] constructorParameters)
        {
            Type type = JniHandles.Target(instance).GetType();
            string[] parameters = JniHandles.ParseSignature(jniCtorSignature, out string returns);
            MethodBase ctor = JniHandles.FindMethod(type, null, null, parameters, BindingFlags.Instance | BindingFlags.Public)
                ?? throw new MissingMethodException("java.lang.NoSuchMethodError: <init>" + jniCtorSignature);
            JniHandles.Initialize(instance, new JavaMember { Name = "<init>", Member = ctor, Params = parameters }, constructorParameters);
        }

        public static void FinishCreateInstance(IntPtr instance, IntPtr jclass, IntPtr constructorId, params JValue[] constructorParameters)
        {
            JniHandles.Initialize(instance, (JavaMember)JniHandles.Target(constructorId), constructorParameters);
        }

        // Virtual and nonvirtual calls both run the stand-in's member: a stand-in has no Java subclasses to dispatch to.

        public static IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms) => JniHandles.NewRef(JniHandles.Invoke(jobject, jmethod, parms));

        public static bool CallBooleanMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms) => (bool)JniHandles.Invoke(jobject, jmethod, parms);

        public static int CallIntMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms) => (int)JniHandles.Invoke(jobject, jmethod, parms);

        public static void CallVoidMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms) => JniHandles.Invoke(jobject, jmethod, parms);

        /// <summary>
        /// The jclass argument is ignored here. In JNI, a nonvirtual call runs that class's
        /// implementation, but MethodBase.Invoke on a virtual method dispatches to the object's
        /// override.
        /// </summary>
        public static IntPtr CallNonvirtualObjectMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] parms) => CallObjectMethod(jobject, jmethod, parms);

        public static bool CallNonvirtualBooleanMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] parms) => CallBooleanMethod(jobject, jmethod, parms);

        public static int CallNonvirtualIntMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] parms) => CallIntMethod(jobject, jmethod, parms);

        public static void CallNonvirtualVoidMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] parms) => CallVoidMethod(jobject, jmethod, parms);

        public static IntPtr CallStaticObjectMethod(IntPtr jclass, IntPtr jmethod, params JValue[] parms) => JniHandles.NewRef(JniHandles.Invoke(IntPtr.Zero, jmethod, parms));
    }
}
