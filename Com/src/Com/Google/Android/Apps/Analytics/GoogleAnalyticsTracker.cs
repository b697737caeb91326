/*
 * Binds the Java tracker class so C# can call its methods and managed subclasses can override
 * them. A call from C# goes through a property or method that gets a cached JNI method ID from
 * MethodId, turns string arguments into local Java references, and runs through CallBoolean,
 * CallInt, CallObject or CallVoid. Those helpers choose virtual or non-virtual dispatch from the
 * runtime type. Calls from Java into an overriding subclass enter through a static n_ callback,
 * which turns the raw handles into managed objects and calls the matching virtual member. The
 * runtime reaches each callback through the delegate cached by its Get...Handler method. Every
 * cache is a static field that starts empty and is filled on first use, so no setup call is needed
 * first.
 */
using System;
using Android.Runtime;

namespace Com.Google.Android.Apps.Analytics {
    /// <summary>
    /// DoNotGenerateAcw tells the Xamarin.Android build not to generate a Java wrapper class for
    /// this type, because the named Java class already exists. The slash-separated name is the JNI
    /// class name and must match that class exactly.
    /// </summary>
    [Register("com/google/android/apps/analytics/GoogleAnalyticsTracker", DoNotGenerateAcw = true)]
    public class GoogleAnalyticsTracker : Java.Lang.Object
    {
        /// <summary>
        /// Each Register on a constant records the Java static field it mirrors. These are C# const
        /// values, so callers get them copied in at build time, and nothing reads the Java fields
        /// at run time.
        /// </summary>
        [Register("LOG_TAG")]
        public const string LogTag = "GoogleAnalyticsTracker";
        [Register("PRODUCT")]
        public const string Product = "GoogleAnalytics";
        [Register("VERSION")]
        public const string Version = "1.4.2";
        [Register("WIRE_VERSION")]
        public const string WireVersion = "4.8.1ma";

        /// <summary>
        /// Class reference filled by JNIEnv.FindClass through class_ref. It stays IntPtr.Zero until
        /// the first lookup and is shared by every instance.
        /// </summary>
        internal static IntPtr java_class_handle;

        /// <summary>
        /// Each cb_ field holds the one delegate created by a Get...Handler method. Keeping it in a
        /// static field keeps the delegate reachable, so the garbage collector cannot free a
        /// callback that Java may still call.
        /// </summary>
        static Delegate cb_getAnonymizeIp;
        static Delegate cb_setAnonymizeIp_Z;
        /// <summary>
        /// Each id_ field caches a JNI method ID from MethodId, or from the Instance getter;
        /// IntPtr.Zero means it has not been looked up yet. The suffixes encode the JNI signature:
        /// _Z marks a boolean argument and _I an int.
        /// </summary>
        static IntPtr id_getAnonymizeIp;
        static IntPtr id_setAnonymizeIp_Z;
        static Delegate cb_getDebug;
        static Delegate cb_setDebug_Z;
        static IntPtr id_getDebug;
        static IntPtr id_setDebug_Z;
        static Delegate cb_isDryRun;
        static Delegate cb_setDryRun_Z;
        static IntPtr id_isDryRun;
        static IntPtr id_setDryRun_Z;
        /// <summary>
        /// Only getInstance has an ID but no callback field. It is static, and a static Java method
        /// cannot be overridden by a subclass.
        /// </summary>
        static IntPtr id_getInstance;
        static Delegate cb_getSampleRate;
        static Delegate cb_setSampleRate_I;
        static IntPtr id_getSampleRate;
        static IntPtr id_setSampleRate_I;
        static Delegate cb_addItem_Lcom_google_android_apps_analytics_Item_;
        static IntPtr id_addItem_Lcom_google_android_apps_analytics_Item_;
        static Delegate cb_addTransaction_Lcom_google_android_apps_analytics_Transaction_;
        static IntPtr id_addTransaction_Lcom_google_android_apps_analytics_Transaction_;
        static Delegate cb_clearTransactions;
        static IntPtr id_clearTransactions;
        static Delegate cb_dispatch;
        static IntPtr id_dispatch;
        static Delegate cb_getVisitorCustomVar_I;
        static IntPtr id_getVisitorCustomVar_I;
        static Delegate cb_setCustomVar_ILjava_lang_String_Ljava_lang_String_;
        static IntPtr id_setCustomVar_ILjava_lang_String_Ljava_lang_String_;
        static Delegate cb_setCustomVar_ILjava_lang_String_Ljava_lang_String_I;
        static IntPtr id_setCustomVar_ILjava_lang_String_Ljava_lang_String_I;
        static Delegate cb_setDispatchPeriod_I;
        static IntPtr id_setDispatchPeriod_I;
        static Delegate cb_setProductVersion_Ljava_lang_String_Ljava_lang_String_;
        static IntPtr id_setProductVersion_Ljava_lang_String_Ljava_lang_String_;
        static Delegate cb_setReferrer_Ljava_lang_String_;
        static IntPtr id_setReferrer_Ljava_lang_String_;
        static Delegate cb_setUseServerTime_Z;
        static IntPtr id_setUseServerTime_Z;
        static Delegate cb_start_Ljava_lang_String_Landroid_content_Context_;
        static IntPtr id_start_Ljava_lang_String_Landroid_content_Context_;
        static Delegate cb_start_Ljava_lang_String_ILandroid_content_Context_;
        static IntPtr id_start_Ljava_lang_String_ILandroid_content_Context_;
        static Delegate cb_startNewSession_Ljava_lang_String_Landroid_content_Context_;
        static IntPtr id_startNewSession_Ljava_lang_String_Landroid_content_Context_;
        static Delegate cb_startNewSession_Ljava_lang_String_ILandroid_content_Context_;
        static IntPtr id_startNewSession_Ljava_lang_String_ILandroid_content_Context_;
        static Delegate cb_stop;
        static IntPtr id_stop;
        static Delegate cb_stopSession;
        static IntPtr id_stopSession;
        static Delegate cb_trackEvent_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_I;
        static IntPtr id_trackEvent_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_I;
        static Delegate cb_trackPageView_Ljava_lang_String_;
        static IntPtr id_trackPageView_Ljava_lang_String_;
        static Delegate cb_trackTransactions;
        static IntPtr id_trackTransactions;

        /// <summary>
        /// Used by the runtime to wrap an existing Java object. transfer tells the base class
        /// whether this wrapper takes ownership of javaReference, as TransferLocalRef does in
        /// Instance, or leaves it with the caller, as DoNotTransfer does in GetTracker.
        /// </summary>
        protected GoogleAnalyticsTracker(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        internal static IntPtr class_ref {
            // FindClass only searches when java_class_handle is zero and stores its result through
            // the ref argument, so later reads return the cached handle.
            get { return JNIEnv.FindClass("com/google/android/apps/analytics/GoogleAnalyticsTracker", ref java_class_handle); }
        }

        /// <summary>
        /// ThresholdClass and ThresholdType name the Java class and managed type of this binding.
        /// The Call helpers compare against them to choose between virtual and non-virtual
        /// dispatch.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }

        protected override Type ThresholdType {
            get { return typeof(GoogleAnalyticsTracker); }
        }

        /// <summary>
        /// Turns the Java this pointer passed into a callback into its managed wrapper.
        /// DoNotTransfer is used because the reference belongs to the JNI call frame, which
        /// releases it when the callback returns; taking ownership would release it twice.
        /// </summary>
        static GoogleAnalyticsTracker GetTracker(IntPtr native__this)
        {
            return Java.Lang.Object.GetObject<GoogleAnalyticsTracker>(native__this, JniHandleOwnership.DoNotTransfer);
        }

        /// <summary>
        /// Turns a Java string argument of a callback into a managed string without taking
        /// ownership, for the same reason as GetTracker.
        /// </summary>
        static string GetManagedString(IntPtr native_string)
        {
            return JNIEnv.GetString(native_string, JniHandleOwnership.DoNotTransfer);
        }

        /// <summary>
        /// Wraps a Context argument of a callback; ownership stays with the JNI frame, as in
        /// GetTracker.
        /// </summary>
        static global::Android.Content.Context GetContext(IntPtr native_context)
        {
            return Java.Lang.Object.GetObject<global::Android.Content.Context>(native_context, JniHandleOwnership.DoNotTransfer);
        }

        bool IsThresholdType {
            // True only when this object is exactly GoogleAnalyticsTracker. A managed subclass
            // makes it false, since GetType returns the most derived type.
            get { return GetType() == ThresholdType; }
        }

        bool CallBoolean(IntPtr methodId, params JValue[] args)
        {
            // When the type is exact, a normal virtual call lets Java dispatch as usual. For a
            // managed subclass, the Java object is its generated wrapper, whose overrides call
            // back into managed code. If that override calls this base member, a virtual call
            // would loop back into the override. The non-virtual call against ThresholdClass runs
            // this Java class's own implementation instead.
            if (IsThresholdType)
                return JNIEnv.CallBooleanMethod(Handle, methodId, args);
            return JNIEnv.CallNonvirtualBooleanMethod(Handle, ThresholdClass, methodId, args);
        }

        int CallInt(IntPtr methodId, params JValue[] args)
        {
            // Same dispatch choice as CallBoolean, for Java methods that return an int, such as
            // getSampleRate.
            if (IsThresholdType)
                return JNIEnv.CallIntMethod(Handle, methodId, args);
            return JNIEnv.CallNonvirtualIntMethod(Handle, ThresholdClass, methodId, args);
        }

        /// <summary>
        /// Returns a raw local reference to the Java result. The caller owns it and must release
        /// it, as GetVisitorCustomVar does by passing TransferLocalRef to JNIEnv.GetString.
        /// </summary>
        IntPtr CallObject(IntPtr methodId, params JValue[] args)
        {
            if (IsThresholdType)
                return JNIEnv.CallObjectMethod(Handle, methodId, args);
            return JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, methodId, args);
        }

        void CallVoid(IntPtr methodId, params JValue[] args)
        {
            // Void form used by the setters and by every action method; there is no result to
            // convert.
            if (IsThresholdType)
                JNIEnv.CallVoidMethod(Handle, methodId, args);
            else
                JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, methodId, args);
        }

        static IntPtr MethodId(ref IntPtr methodId, string name, string signature)
        {
            // Looks up the ID against class_ref only while the field is still zero and writes it
            // into the caller's static field through ref, so later calls return the cached ID. The
            // lookup uses both the name and the JNI signature, so the two setCustomVar forms get
            // distinct IDs. For example, "(Z)V" means one boolean argument and a void result.
            if (methodId == IntPtr.Zero)
                methodId = JNIEnv.GetMethodID(class_ref, name, signature);
            return methodId;
        }

        // AnonymizeIp

        static Delegate GetGetAnonymizeIpHandler()
        {
            // Named by the third argument of the Register attribute on the getter. The runtime
            // calls it when binding Java's native method for a managed subclass. The delegate is
            // wrapped by JNINativeWrapper.CreateDelegate once and reused for every later request.
            if (cb_getAnonymizeIp == null)
                cb_getAnonymizeIp = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, bool>(n_GetAnonymizeIp));
            return cb_getAnonymizeIp;
        }

        /// <summary>
        /// Entry point Java uses for getAnonymizeIp on a managed subclass. jnienv is the JNI
        /// environment pointer and is unused here; native__this is the Java object, whose wrapper's
        /// virtual AnonymizeIp supplies the result.
        /// </summary>
        static bool n_GetAnonymizeIp(IntPtr jnienv, IntPtr native__this)
        {
            return GetTracker(native__this).AnonymizeIp;
        }

        static Delegate GetSetAnonymizeIp_ZHandler()
        {
            if (cb_setAnonymizeIp_Z == null)
                cb_setAnonymizeIp_Z = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, bool>(n_SetAnonymizeIp_Z));
            return cb_setAnonymizeIp_Z;
        }

        static void n_SetAnonymizeIp_Z(IntPtr jnienv, IntPtr native__this, bool p0)
        {
            // Reverse path of the setter: Java's boolean arrives as p0 and is assigned to the
            // virtual property, so a managed override of the setter runs.
            GetTracker(native__this).AnonymizeIp = p0;
        }

        /// <summary>
        /// Each accessor carries its own Register, because Java sees a getter and a setter as two
        /// methods with different signatures: "()Z" returns a boolean, and "(Z)V" takes one.
        /// </summary>
        public virtual bool AnonymizeIp {
            [Register("getAnonymizeIp", "()Z", "GetGetAnonymizeIpHandler")]
            get {
                return CallBoolean(MethodId(ref id_getAnonymizeIp, "getAnonymizeIp", "()Z"));
            }
            [Register("setAnonymizeIp", "(Z)V", "GetSetAnonymizeIp_ZHandler")]
            set {
                // new JValue(value) packs the bool as a jboolean argument. No local reference is
                // created, so nothing has to be deleted afterward.
                CallVoid(MethodId(ref id_setAnonymizeIp_Z, "setAnonymizeIp", "(Z)V"), new JValue(value));
            }
        }

        // Debug

        static Delegate GetGetDebugHandler()
        {
            // Same lazy pattern as the AnonymizeIp handlers; a null cb_getDebug means no
            // registration has asked for it yet.
            if (cb_getDebug == null)
                cb_getDebug = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, bool>(n_GetDebug));
            return cb_getDebug;
        }

        static bool n_GetDebug(IntPtr jnienv, IntPtr native__this)
        {
            // Calls the virtual Debug getter. If the subclass does not override it, the getter
            // below makes a non-virtual call to the Java implementation instead of looping back
            // here.
            return GetTracker(native__this).Debug;
        }

        static Delegate GetSetDebug_ZHandler()
        {
            if (cb_setDebug_Z == null)
                cb_setDebug_Z = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, bool>(n_SetDebug_Z));
            return cb_setDebug_Z;
        }

        static void n_SetDebug_Z(IntPtr jnienv, IntPtr native__this, bool p0)
        {
            GetTracker(native__this).Debug = p0;
        }

        /// <summary>
        /// Maps to the Java getDebug and setDebug pair; the managed name drops the get and set
        /// prefixes.
        /// </summary>
        public virtual bool Debug {
            [Register("getDebug", "()Z", "GetGetDebugHandler")]
            get {
                return CallBoolean(MethodId(ref id_getDebug, "getDebug", "()Z"));
            }
            [Register("setDebug", "(Z)V", "GetSetDebug_ZHandler")]
            set {
                CallVoid(MethodId(ref id_setDebug_Z, "setDebug", "(Z)V"), new JValue(value));
            }
        }

        // DryRun

        static Delegate GetIsDryRunHandler()
        {
            // The Java getter here is isDryRun, so the handler and field names keep the is prefix,
            // while the managed property is still DryRun.
            if (cb_isDryRun == null)
                cb_isDryRun = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, bool>(n_IsDryRun));
            return cb_isDryRun;
        }

        static bool n_IsDryRun(IntPtr jnienv, IntPtr native__this)
        {
            return GetTracker(native__this).DryRun;
        }

        static Delegate GetSetDryRun_ZHandler()
        {
            if (cb_setDryRun_Z == null)
                cb_setDryRun_Z = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, bool>(n_SetDryRun_Z));
            return cb_setDryRun_Z;
        }

        static void n_SetDryRun_Z(IntPtr jnienv, IntPtr native__this, bool p0)
        {
            GetTracker(native__this).DryRun = p0;
        }

        public virtual bool DryRun {
            [Register("isDryRun", "()Z", "GetIsDryRunHandler")]
            get {
                // Returns the value straight from the Java call. The wrapper keeps no copy, so
                // each read crosses JNI.
                return CallBoolean(MethodId(ref id_isDryRun, "isDryRun", "()Z"));
            }
            [Register("setDryRun", "(Z)V", "GetSetDryRun_ZHandler")]
            set {
                CallVoid(MethodId(ref id_setDryRun_Z, "setDryRun", "(Z)V"), new JValue(value));
            }
        }

        // Instance

        public static GoogleAnalyticsTracker Instance {
            [Register("getInstance", "()Lcom/google/android/apps/analytics/GoogleAnalyticsTracker;", "GetGetInstanceHandler")]
            get {
                // Static Java methods need GetStaticMethodID, while MethodId uses GetMethodID for
                // instance methods, so this getter caches id_getInstance itself.
                if (id_getInstance == IntPtr.Zero)
                    id_getInstance = JNIEnv.GetStaticMethodID(class_ref, "getInstance", "()Lcom/google/android/apps/analytics/GoogleAnalyticsTracker;");
                // CallStaticObjectMethod returns a new local reference, and TransferLocalRef hands
                // ownership of it to the returned wrapper instead of leaving it with this code.
                // Each read of Instance makes a fresh JNI call.
                return Java.Lang.Object.GetObject<GoogleAnalyticsTracker>(JNIEnv.CallStaticObjectMethod(class_ref, id_getInstance), JniHandleOwnership.TransferLocalRef);
            }
        }

        // SampleRate

        static Delegate GetGetSampleRateHandler()
        {
            // Int variant of the handler pattern: the last type argument of Func, int, matches the
            // "()I" result.
            if (cb_getSampleRate == null)
                cb_getSampleRate = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, int>(n_GetSampleRate));
            return cb_getSampleRate;
        }

        static int n_GetSampleRate(IntPtr jnienv, IntPtr native__this)
        {
            return GetTracker(native__this).SampleRate;
        }

        static Delegate GetSetSampleRate_IHandler()
        {
            if (cb_setSampleRate_I == null)
                cb_setSampleRate_I = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, int>(n_SetSampleRate_I));
            return cb_setSampleRate_I;
        }

        static void n_SetSampleRate_I(IntPtr jnienv, IntPtr native__this, int p0)
        {
            // p0 is forwarded to the virtual setter as received; no range check is done here.
            GetTracker(native__this).SampleRate = p0;
        }

        public virtual int SampleRate {
            [Register("getSampleRate", "()I", "GetGetSampleRateHandler")]
            get {
                return CallInt(MethodId(ref id_getSampleRate, "getSampleRate", "()I"));
            }
            [Register("setSampleRate", "(I)V", "GetSetSampleRate_IHandler")]
            set {
                // For example, setting SampleRate = 50 sends one jint 50 through "(I)V",
                // unchanged.
                CallVoid(MethodId(ref id_setSampleRate_I, "setSampleRate", "(I)V"), new JValue(value));
            }
        }

        // AddItem

        static Delegate GetAddItem_Lcom_google_android_apps_analytics_Item_Handler()
        {
            // The three IntPtr arguments of the Action are the JNI environment, the Java this, and
            // the Item argument.
            if (cb_addItem_Lcom_google_android_apps_analytics_Item_ == null)
                cb_addItem_Lcom_google_android_apps_analytics_Item_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr>(n_AddItem_Lcom_google_android_apps_analytics_Item_));
            return cb_addItem_Lcom_google_android_apps_analytics_Item_;
        }

        static void n_AddItem_Lcom_google_android_apps_analytics_Item_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            // The Java Item is wrapped without taking ownership, because the reference belongs to
            // the JNI frame; the wrapper type comes from the generic argument.
            var item = Java.Lang.Object.GetObject<Item>(native_p0, JniHandleOwnership.DoNotTransfer);
            GetTracker(native__this).AddItem(item);
        }

        [Register("addItem", "(Lcom/google/android/apps/analytics/Item;)V", "GetAddItem_Lcom_google_android_apps_analytics_Item_Handler")]
        public virtual void AddItem(Item p0)
        {
            // new JValue(p0) passes the wrapped object's existing handle. Unlike the string
            // arguments, no local reference is created, so nothing is deleted afterward.
            CallVoid(MethodId(ref id_addItem_Lcom_google_android_apps_analytics_Item_, "addItem", "(Lcom/google/android/apps/analytics/Item;)V"), new JValue(p0));
        }

        // AddTransaction

        static Delegate GetAddTransaction_Lcom_google_android_apps_analytics_Transaction_Handler()
        {
            if (cb_addTransaction_Lcom_google_android_apps_analytics_Transaction_ == null)
                cb_addTransaction_Lcom_google_android_apps_analytics_Transaction_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr>(n_AddTransaction_Lcom_google_android_apps_analytics_Transaction_));
            return cb_addTransaction_Lcom_google_android_apps_analytics_Transaction_;
        }

        static void n_AddTransaction_Lcom_google_android_apps_analytics_Transaction_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            // Same unwrapping as n_AddItem, with Transaction as the wrapper type.
            var transaction = Java.Lang.Object.GetObject<Transaction>(native_p0, JniHandleOwnership.DoNotTransfer);
            GetTracker(native__this).AddTransaction(transaction);
        }

        [Register("addTransaction", "(Lcom/google/android/apps/analytics/Transaction;)V", "GetAddTransaction_Lcom_google_android_apps_analytics_Transaction_Handler")]
        public virtual void AddTransaction(Transaction p0)
        {
            // No managed state changes; the wrapped argument is handed to Java as is.
            CallVoid(MethodId(ref id_addTransaction_Lcom_google_android_apps_analytics_Transaction_, "addTransaction", "(Lcom/google/android/apps/analytics/Transaction;)V"), new JValue(p0));
        }

        // ClearTransactions

        static Delegate GetClearTransactionsHandler()
        {
            if (cb_clearTransactions == null)
                cb_clearTransactions = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr>(n_ClearTransactions));
            return cb_clearTransactions;
        }

        static void n_ClearTransactions(IntPtr jnienv, IntPtr native__this)
        {
            // Calls the virtual method, so a managed override of ClearTransactions runs when Java
            // invokes it.
            GetTracker(native__this).ClearTransactions();
        }

        [Register("clearTransactions", "()V", "GetClearTransactionsHandler")]
        public virtual void ClearTransactions()
        {
            // Signature "()V" has no arguments and no result, so CallVoid gets only the method ID.
            CallVoid(MethodId(ref id_clearTransactions, "clearTransactions", "()V"));
        }

        // Dispatch

        static Delegate GetDispatchHandler()
        {
            if (cb_dispatch == null)
                cb_dispatch = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, bool>(n_Dispatch));
            return cb_dispatch;
        }

        static bool n_Dispatch(IntPtr jnienv, IntPtr native__this)
        {
            // The bool from the managed Dispatch, which may be an override, goes back to Java as
            // the jboolean result.
            return GetTracker(native__this).Dispatch();
        }

        [Register("dispatch", "()Z", "GetDispatchHandler")]
        public virtual bool Dispatch()
        {
            // Returns the Java method's boolean result unchanged.
            return CallBoolean(MethodId(ref id_dispatch, "dispatch", "()Z"));
        }

        // GetVisitorCustomVar

        static Delegate GetGetVisitorCustomVar_IHandler()
        {
            // The Func takes the int argument and returns a raw jstring handle as IntPtr.
            if (cb_getVisitorCustomVar_I == null)
                cb_getVisitorCustomVar_I = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, int, IntPtr>(n_GetVisitorCustomVar_I));
            return cb_getVisitorCustomVar_I;
        }

        static IntPtr n_GetVisitorCustomVar_I(IntPtr jnienv, IntPtr native__this, int p0)
        {
            // NewString creates a local reference that is returned to Java as the method result.
            // JNI releases a native frame's local references when it returns, so it is not deleted
            // here.
            return JNIEnv.NewString(GetTracker(native__this).GetVisitorCustomVar(p0));
        }

        [Register("getVisitorCustomVar", "(I)Ljava/lang/String;", "GetGetVisitorCustomVar_IHandler")]
        public virtual string GetVisitorCustomVar(int p0)
        {
            // result is a local reference to a Java string, or zero when Java returns null.
            IntPtr result = CallObject(MethodId(ref id_getVisitorCustomVar_I, "getVisitorCustomVar", "(I)Ljava/lang/String;"), new JValue(p0));
            // TransferLocalRef lets GetString delete the local reference after copying the
            // characters, so each call leaves no reference behind.
            return JNIEnv.GetString(result, JniHandleOwnership.TransferLocalRef);
        }

        // SetCustomVar

        static Delegate GetSetCustomVar_ILjava_lang_String_Ljava_lang_String_Handler()
        {
            // This Func takes an int and two jstring handles and returns bool, matching
            // "(ILjava/lang/String;Ljava/lang/String;)Z".
            if (cb_setCustomVar_ILjava_lang_String_Ljava_lang_String_ == null)
                cb_setCustomVar_ILjava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, int, IntPtr, IntPtr, bool>(n_SetCustomVar_ILjava_lang_String_Ljava_lang_String_));
            return cb_setCustomVar_ILjava_lang_String_Ljava_lang_String_;
        }

        static bool n_SetCustomVar_ILjava_lang_String_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, IntPtr native_p2)
        {
            var tracker = GetTracker(native__this);
            string name = GetManagedString(native_p1);
            string value = GetManagedString(native_p2);
            // Both Java strings are turned into managed ones before the virtual SetCustomVar runs,
            // so an override sees ordinary strings. Neither reference is deleted, because the JNI
            // frame owns them.
            return tracker.SetCustomVar(p0, name, value);
        }

        [Register("setCustomVar", "(ILjava/lang/String;Ljava/lang/String;)Z", "GetSetCustomVar_ILjava_lang_String_Ljava_lang_String_Handler")]
        public virtual bool SetCustomVar(int p0, string p1, string p2)
        {
            // The method ID is resolved before any string is created, so a failed lookup throws
            // before there are any local references to release.
            IntPtr methodId = MethodId(ref id_setCustomVar_ILjava_lang_String_Ljava_lang_String_, "setCustomVar", "(ILjava/lang/String;Ljava/lang/String;)Z");
            IntPtr native_p1 = JNIEnv.NewString(p1);
            IntPtr native_p2 = JNIEnv.NewString(p2);
            try {
                // Arguments follow the signature order: the int first, then the two strings as
                // JValues wrapping their raw handles.
                return CallBoolean(methodId, new JValue(p0), new JValue(native_p1), new JValue(native_p2));
            } finally {
                // The references are deleted only after the call returns or throws, since Java
                // reads the strings during the call.
                JNIEnv.DeleteLocalRef(native_p1);
                JNIEnv.DeleteLocalRef(native_p2);
            }
        }

        static Delegate GetSetCustomVar_ILjava_lang_String_Ljava_lang_String_IHandler()
        {
            if (cb_setCustomVar_ILjava_lang_String_Ljava_lang_String_I == null)
                cb_setCustomVar_ILjava_lang_String_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, int, IntPtr, IntPtr, int, bool>(n_SetCustomVar_ILjava_lang_String_Ljava_lang_String_I));
            return cb_setCustomVar_ILjava_lang_String_Ljava_lang_String_I;
        }

        static bool n_SetCustomVar_ILjava_lang_String_Ljava_lang_String_I(IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, IntPtr native_p2, int p3)
        {
            var tracker = GetTracker(native__this);
            string name = GetManagedString(native_p1);
            string value = GetManagedString(native_p2);
            // Mirrors the three-argument callback and forwards p3 as received.
            return tracker.SetCustomVar(p0, name, value, p3);
        }

        [Register("setCustomVar", "(ILjava/lang/String;Ljava/lang/String;I)Z", "GetSetCustomVar_ILjava_lang_String_Ljava_lang_String_IHandler")]
        public virtual bool SetCustomVar(int p0, string p1, string p2, int p3)
        {
            // Uses its own cached ID: the extra int changes the signature, so GetMethodID finds a
            // different method than for the three-argument form.
            IntPtr methodId = MethodId(ref id_setCustomVar_ILjava_lang_String_Ljava_lang_String_I, "setCustomVar", "(ILjava/lang/String;Ljava/lang/String;I)Z");
            IntPtr native_p1 = JNIEnv.NewString(p1);
            IntPtr native_p2 = JNIEnv.NewString(p2);
            try {
                return CallBoolean(methodId, new JValue(p0), new JValue(native_p1), new JValue(native_p2), new JValue(p3));
            } finally {
                // Same cleanup as the three-argument overload, in creation order.
                JNIEnv.DeleteLocalRef(native_p1);
                JNIEnv.DeleteLocalRef(native_p2);
            }
        }

        // SetDispatchPeriod

        static Delegate GetSetDispatchPeriod_IHandler()
        {
            if (cb_setDispatchPeriod_I == null)
                cb_setDispatchPeriod_I = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, int>(n_SetDispatchPeriod_I));
            return cb_setDispatchPeriod_I;
        }

        static void n_SetDispatchPeriod_I(IntPtr jnienv, IntPtr native__this, int p0)
        {
            // Forwards the Java int to the virtual SetDispatchPeriod unchanged.
            GetTracker(native__this).SetDispatchPeriod(p0);
        }

        [Register("setDispatchPeriod", "(I)V", "GetSetDispatchPeriod_IHandler")]
        public virtual void SetDispatchPeriod(int p0)
        {
            // For example, SetDispatchPeriod(30) passes jint 30; nothing is converted or checked
            // on the managed side.
            CallVoid(MethodId(ref id_setDispatchPeriod_I, "setDispatchPeriod", "(I)V"), new JValue(p0));
        }

        // SetProductVersion

        static Delegate GetSetProductVersion_Ljava_lang_String_Ljava_lang_String_Handler()
        {
            // Action with two string handles and no result, matching
            // "(Ljava/lang/String;Ljava/lang/String;)V".
            if (cb_setProductVersion_Ljava_lang_String_Ljava_lang_String_ == null)
                cb_setProductVersion_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr, IntPtr>(n_SetProductVersion_Ljava_lang_String_Ljava_lang_String_));
            return cb_setProductVersion_Ljava_lang_String_Ljava_lang_String_;
        }

        static void n_SetProductVersion_Ljava_lang_String_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            var tracker = GetTracker(native__this);
            string product = GetManagedString(native_p0);
            string version = GetManagedString(native_p1);
            // Both strings are converted first, so a managed override receives them in the order
            // Java passed them.
            tracker.SetProductVersion(product, version);
        }

        [Register("setProductVersion", "(Ljava/lang/String;Ljava/lang/String;)V", "GetSetProductVersion_Ljava_lang_String_Ljava_lang_String_Handler")]
        public virtual void SetProductVersion(string p0, string p1)
        {
            // As in SetCustomVar, the ID is looked up before the two local strings exist, so a
            // failed lookup leaves nothing to release.
            IntPtr methodId = MethodId(ref id_setProductVersion_Ljava_lang_String_Ljava_lang_String_, "setProductVersion", "(Ljava/lang/String;Ljava/lang/String;)V");
            IntPtr native_p0 = JNIEnv.NewString(p0);
            IntPtr native_p1 = JNIEnv.NewString(p1);
            try {
                CallVoid(methodId, new JValue(native_p0), new JValue(native_p1));
            } finally {
                // Releases both local strings whether CallVoid returned or threw; otherwise
                // repeated calls would pile up local references on the calling thread.
                JNIEnv.DeleteLocalRef(native_p0);
                JNIEnv.DeleteLocalRef(native_p1);
            }
        }

        // SetReferrer

        static Delegate GetSetReferrer_Ljava_lang_String_Handler()
        {
            // Unlike most setters this one returns bool, so the delegate is a Func ending in bool,
            // matching "(Ljava/lang/String;)Z".
            if (cb_setReferrer_Ljava_lang_String_ == null)
                cb_setReferrer_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr, bool>(n_SetReferrer_Ljava_lang_String_));
            return cb_setReferrer_Ljava_lang_String_;
        }

        static bool n_SetReferrer_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var tracker = GetTracker(native__this);
            string referrer = GetManagedString(native_p0);
            // The result of the virtual SetReferrer goes back to Java as the callback's return
            // value.
            return tracker.SetReferrer(referrer);
        }

        [Register("setReferrer", "(Ljava/lang/String;)Z", "GetSetReferrer_Ljava_lang_String_Handler")]
        public virtual bool SetReferrer(string p0)
        {
            IntPtr methodId = MethodId(ref id_setReferrer_Ljava_lang_String_, "setReferrer", "(Ljava/lang/String;)Z");
            IntPtr native_p0 = JNIEnv.NewString(p0);
            try {
                // Returns the Java method's boolean; the finally still runs before the value
                // reaches the caller.
                return CallBoolean(methodId, new JValue(native_p0));
            } finally {
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }

        // SetUseServerTime

        static Delegate GetSetUseServerTime_ZHandler()
        {
            if (cb_setUseServerTime_Z == null)
                cb_setUseServerTime_Z = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, bool>(n_SetUseServerTime_Z));
            return cb_setUseServerTime_Z;
        }

        static void n_SetUseServerTime_Z(IntPtr jnienv, IntPtr native__this, bool p0)
        {
            // The boolean flag is forwarded to the virtual method; the wrapper keeps no state.
            GetTracker(native__this).SetUseServerTime(p0);
        }

        [Register("setUseServerTime", "(Z)V", "GetSetUseServerTime_ZHandler")]
        public virtual void SetUseServerTime(bool p0)
        {
            // A bool argument needs no local reference, so unlike the string-taking methods there
            // is no try/finally here.
            CallVoid(MethodId(ref id_setUseServerTime_Z, "setUseServerTime", "(Z)V"), new JValue(p0));
        }

        // Start

        static Delegate GetStart_Ljava_lang_String_Landroid_content_Context_Handler()
        {
            // The Action takes the environment, this, the string and the Context, matching the
            // two-argument start signature.
            if (cb_start_Ljava_lang_String_Landroid_content_Context_ == null)
                cb_start_Ljava_lang_String_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr, IntPtr>(n_Start_Ljava_lang_String_Landroid_content_Context_));
            return cb_start_Ljava_lang_String_Landroid_content_Context_;
        }

        static void n_Start_Ljava_lang_String_Landroid_content_Context_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            var tracker = GetTracker(native__this);
            string accountId = GetManagedString(native_p0);
            // GetContext wraps the Context with DoNotTransfer; only wrappers are created, and no
            // references are taken over.
            var context = GetContext(native_p1);
            tracker.Start(accountId, context);
        }

        [Register("start", "(Ljava/lang/String;Landroid/content/Context;)V", "GetStart_Ljava_lang_String_Landroid_content_Context_Handler")]
        public virtual void Start(string p0, global::Android.Content.Context p1)
        {
            // Only the string needs a new local reference. The Context already has a handle that
            // JValue passes directly, so only native_p0 is deleted below.
            IntPtr methodId = MethodId(ref id_start_Ljava_lang_String_Landroid_content_Context_, "start", "(Ljava/lang/String;Landroid/content/Context;)V");
            IntPtr native_p0 = JNIEnv.NewString(p0);
            try {
                CallVoid(methodId, new JValue(native_p0), new JValue(p1));
            } finally {
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }

        static Delegate GetStart_Ljava_lang_String_ILandroid_content_Context_Handler()
        {
            if (cb_start_Ljava_lang_String_ILandroid_content_Context_ == null)
                cb_start_Ljava_lang_String_ILandroid_content_Context_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr, int, IntPtr>(n_Start_Ljava_lang_String_ILandroid_content_Context_));
            return cb_start_Ljava_lang_String_ILandroid_content_Context_;
        }

        static void n_Start_Ljava_lang_String_ILandroid_content_Context_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, IntPtr native_p2)
        {
            var tracker = GetTracker(native__this);
            string accountId = GetManagedString(native_p0);
            // The Context is native_p2 here, not native_p1, because the int takes the middle
            // position.
            var context = GetContext(native_p2);
            tracker.Start(accountId, p1, context);
        }

        [Register("start", "(Ljava/lang/String;ILandroid/content/Context;)V", "GetStart_Ljava_lang_String_ILandroid_content_Context_Handler")]
        public virtual void Start(string p0, int p1, global::Android.Content.Context p2)
        {
            IntPtr methodId = MethodId(ref id_start_Ljava_lang_String_ILandroid_content_Context_, "start", "(Ljava/lang/String;ILandroid/content/Context;)V");
            IntPtr native_p0 = JNIEnv.NewString(p0);
            try {
                // The JValues must follow the signature order string, int, Context; any other
                // order would call Java with mismatched argument types.
                CallVoid(methodId, new JValue(native_p0), new JValue(p1), new JValue(p2));
            } finally {
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }

        // StartNewSession

        static Delegate GetStartNewSession_Ljava_lang_String_Landroid_content_Context_Handler()
        {
            if (cb_startNewSession_Ljava_lang_String_Landroid_content_Context_ == null)
                cb_startNewSession_Ljava_lang_String_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr, IntPtr>(n_StartNewSession_Ljava_lang_String_Landroid_content_Context_));
            return cb_startNewSession_Ljava_lang_String_Landroid_content_Context_;
        }

        static void n_StartNewSession_Ljava_lang_String_Landroid_content_Context_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            var tracker = GetTracker(native__this);
            string accountId = GetManagedString(native_p0);
            var context = GetContext(native_p1);
            // Same unwrapping as the two-argument Start callback, but routed to the virtual
            // StartNewSession.
            tracker.StartNewSession(accountId, context);
        }

        [Register("startNewSession", "(Ljava/lang/String;Landroid/content/Context;)V", "GetStartNewSession_Ljava_lang_String_Landroid_content_Context_Handler")]
        public virtual void StartNewSession(string p0, global::Android.Content.Context p1)
        {
            // Same signature as start but a different name, so a separate ID is cached in its own
            // field.
            IntPtr methodId = MethodId(ref id_startNewSession_Ljava_lang_String_Landroid_content_Context_, "startNewSession", "(Ljava/lang/String;Landroid/content/Context;)V");
            IntPtr native_p0 = JNIEnv.NewString(p0);
            try {
                CallVoid(methodId, new JValue(native_p0), new JValue(p1));
            } finally {
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }

        static Delegate GetStartNewSession_Ljava_lang_String_ILandroid_content_Context_Handler()
        {
            if (cb_startNewSession_Ljava_lang_String_ILandroid_content_Context_ == null)
                cb_startNewSession_Ljava_lang_String_ILandroid_content_Context_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr, int, IntPtr>(n_StartNewSession_Ljava_lang_String_ILandroid_content_Context_));
            return cb_startNewSession_Ljava_lang_String_ILandroid_content_Context_;
        }

        static void n_StartNewSession_Ljava_lang_String_ILandroid_content_Context_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, IntPtr native_p2)
        {
            var tracker = GetTracker(native__this);
            string accountId = GetManagedString(native_p0);
            // As in the three-argument Start callback, the Context is the third Java argument.
            var context = GetContext(native_p2);
            tracker.StartNewSession(accountId, p1, context);
        }

        [Register("startNewSession", "(Ljava/lang/String;ILandroid/content/Context;)V", "GetStartNewSession_Ljava_lang_String_ILandroid_content_Context_Handler")]
        public virtual void StartNewSession(string p0, int p1, global::Android.Content.Context p2)
        {
            IntPtr methodId = MethodId(ref id_startNewSession_Ljava_lang_String_ILandroid_content_Context_, "startNewSession", "(Ljava/lang/String;ILandroid/content/Context;)V");
            IntPtr native_p0 = JNIEnv.NewString(p0);
            try {
                // Order is string, int, Context, as in the matching Start overload.
                CallVoid(methodId, new JValue(native_p0), new JValue(p1), new JValue(p2));
            } finally {
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }

        // Stop

        static Delegate GetStopHandler()
        {
            if (cb_stop == null)
                cb_stop = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr>(n_Stop));
            return cb_stop;
        }

        static void n_Stop(IntPtr jnienv, IntPtr native__this)
        {
            // Only this is passed, so the callback just unwraps the tracker.
            GetTracker(native__this).Stop();
        }

        [Register("stop", "()V", "GetStopHandler")]
        public virtual void Stop()
        {
            // A void call with no arguments; the method ID is its only input.
            CallVoid(MethodId(ref id_stop, "stop", "()V"));
        }

        // StopSession

        static Delegate GetStopSessionHandler()
        {
            if (cb_stopSession == null)
                cb_stopSession = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr>(n_StopSession));
            return cb_stopSession;
        }

        static void n_StopSession(IntPtr jnienv, IntPtr native__this)
        {
            GetTracker(native__this).StopSession();
        }

        [Register("stopSession", "()V", "GetStopSessionHandler")]
        public virtual void StopSession()
        {
            // Same shape as Stop, but it targets stopSession through its own cached method ID.
            CallVoid(MethodId(ref id_stopSession, "stopSession", "()V"));
        }

        // TrackEvent

        static Delegate GetTrackEvent_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_IHandler()
        {
            // The Action carries three string handles and an int, matching
            // "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;I)V".
            if (cb_trackEvent_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_I == null)
                cb_trackEvent_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, int>(n_TrackEvent_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_I));
            return cb_trackEvent_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_I;
        }

        static void n_TrackEvent_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_I(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, int p3)
        {
            var tracker = GetTracker(native__this);
            string category = GetManagedString(native_p0);
            string action = GetManagedString(native_p1);
            string label = GetManagedString(native_p2);
            // All three strings are converted before the call, so the override gets them in Java's
            // order, with p3 unchanged.
            tracker.TrackEvent(category, action, label, p3);
        }

        [Register("trackEvent", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;I)V", "GetTrackEvent_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_IHandler")]
        public virtual void TrackEvent(string p0, string p1, string p2, int p3)
        {
            // The ID comes first, then three NewString calls: the most local references any method
            // in this class creates at once.
            IntPtr methodId = MethodId(ref id_trackEvent_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_I, "trackEvent", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;I)V");
            IntPtr native_p0 = JNIEnv.NewString(p0);
            IntPtr native_p1 = JNIEnv.NewString(p1);
            IntPtr native_p2 = JNIEnv.NewString(p2);
            try {
                CallVoid(methodId, new JValue(native_p0), new JValue(native_p1), new JValue(native_p2), new JValue(p3));
            } finally {
                // Deletes all three strings after the call, including when CallVoid throws.
                JNIEnv.DeleteLocalRef(native_p0);
                JNIEnv.DeleteLocalRef(native_p1);
                JNIEnv.DeleteLocalRef(native_p2);
            }
        }

        // TrackPageView

        static Delegate GetTrackPageView_Ljava_lang_String_Handler()
        {
            if (cb_trackPageView_Ljava_lang_String_ == null)
                cb_trackPageView_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr>(n_TrackPageView_Ljava_lang_String_));
            return cb_trackPageView_Ljava_lang_String_;
        }

        static void n_TrackPageView_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var tracker = GetTracker(native__this);
            string page = GetManagedString(native_p0);
            // The single Java string is converted before the virtual TrackPageView runs.
            tracker.TrackPageView(page);
        }

        [Register("trackPageView", "(Ljava/lang/String;)V", "GetTrackPageView_Ljava_lang_String_Handler")]
        public virtual void TrackPageView(string p0)
        {
            IntPtr methodId = MethodId(ref id_trackPageView_Ljava_lang_String_, "trackPageView", "(Ljava/lang/String;)V");
            // For example, TrackPageView("/home") creates one local Java string, passes it, and
            // deletes it in the finally.
            IntPtr native_p0 = JNIEnv.NewString(p0);
            try {
                CallVoid(methodId, new JValue(native_p0));
            } finally {
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }

        // TrackTransactions

        static Delegate GetTrackTransactionsHandler()
        {
            if (cb_trackTransactions == null)
                cb_trackTransactions = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr>(n_TrackTransactions));
            return cb_trackTransactions;
        }

        static void n_TrackTransactions(IntPtr jnienv, IntPtr native__this)
        {
            // Argument-free callback, routed to the virtual TrackTransactions.
            GetTracker(native__this).TrackTransactions();
        }

        [Register("trackTransactions", "()V", "GetTrackTransactionsHandler")]
        public virtual void TrackTransactions()
        {
            // A void call with no arguments, dispatched virtually or non-virtually by CallVoid
            // like every instance method here.
            CallVoid(MethodId(ref id_trackTransactions, "trackTransactions", "()V"));
        }
    }
}
