/*
 * Exposes the Java Transaction class and its nested Builder to managed code through JNI.
 * Transaction only wraps references that already exist. A Builder starts from a string and a
 * double, takes optional values through SetStoreName, SetShippingCost and SetTotalTax, and Build
 * returns the Java-made Transaction as a managed object. The class reference and each method ID
 * are resolved once and cached in static fields shared by all instances. Build and each setter
 * pair a managed method with a static handler and native callback, so calls from Java reach a
 * managed subclass's overrides, while managed calls go down to the Java code.
 */
using System;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Android.App;
using Java.Net;



namespace Com.Google.Android.Apps.Analytics {
	[global::Android.Runtime.RegisterAttribute ("com/google/android/apps/analytics/Transaction", DoNotGenerateAcw=true)]
	public class Transaction : global::Java.Lang.Object {

		/// <summary>
		/// Adopts a Java Transaction reference that already exists; transfer says whether this
		/// wrapper now owns it.
		/// </summary>
		protected Transaction (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
		
		[global::Android.Runtime.RegisterAttribute ("com/google/android/apps/analytics/Transaction$Builder", DoNotGenerateAcw=true)]
		public class Builder : global::Java.Lang.Object {
			/// <summary>
			/// Cached class reference for Transaction$Builder, zero until class_ref is first read.
			/// </summary>
			internal static new IntPtr java_class_handle;
			internal static new IntPtr class_ref {
				get {
					// The first read stores the found class in java_class_handle; later reads
					// return it, so every GetMethodID below resolves against the same class.
					return JNIEnv.FindClass ("com/google/android/apps/analytics/Transaction$Builder", ref java_class_handle);
				}
			}

			/// <summary>
			/// Dispatch boundary: calls from an exact Builder are virtual, calls from a subclass
			/// target this Java class nonvirtually.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (Builder); }
			}

			protected Builder (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			static IntPtr id_ctor_Ljava_lang_String_D;
			[global::Android.Runtime.RegisterAttribute (".ctor", "(Ljava/lang/String;D)V", "")]
			public unsafe  Builder (string p0, double p1)
				: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// A handle is already present when Java created the peer first, so no second Java
				// object may be created.
				if (Handle != IntPtr.Zero)
					return;
			
				IntPtr native_p0 = JNIEnv.NewString (p0);
				// A managed subclass gets a Java object of its own wrapper class, created by
				// CreateInstance with the same (String, double) signature, so Java can call its
				// overrides.
				if (GetType () != typeof (Builder)) {
					SetHandle (
						JNIEnv.CreateInstance (GetType (), "(Ljava/lang/String;D)V", new JValue[] {
							new JValue (native_p0),
							new JValue (p1)
						}),
						JniHandleOwnership.TransferLocalRef);
					// Only the string argument has a local reference to free; the double was
					// passed by value.
					JNIEnv.DeleteLocalRef (native_p0);
					return;
				}
			
				// The constructor's method ID is resolved once and reused by later direct
				// constructions.
				if (id_ctor_Ljava_lang_String_D == IntPtr.Zero)
					id_ctor_Ljava_lang_String_D = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;D)V");
				// NewObject's local reference passes to the wrapper through TransferLocalRef, so
				// it must not be deleted here.
				SetHandle (
						JNIEnv.NewObject (class_ref, id_ctor_Ljava_lang_String_D, new JValue (native_p0), new JValue (p1)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.DeleteLocalRef (native_p0);
			}

			/// <summary>
			/// Kept static so the single delegate registered for build stays reachable.
			/// </summary>
			static Delegate cb_build;
#pragma warning disable 0169
			/// <summary>
			/// Connector named in Build's RegisterAttribute; it supplies the callback when a
			/// subclass overriding Build is registered with Java.
			/// </summary>
			static Delegate GetBuildHandler ()
			{
				if (cb_build == null)
					cb_build = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Build);
				return cb_build;
			}

			static IntPtr n_Build (IntPtr jnienv, IntPtr native__this)
			{
				// The caller's reference is borrowed (DoNotTransfer); the virtual call runs a
				// subclass override if one exists.
				Builder __this = global::Java.Lang.Object.GetObject<Builder> (native__this, JniHandleOwnership.DoNotTransfer);
				// The result goes back to Java as a new local reference.
				return JNIEnv.ToLocalJniHandle (__this.Build ());
			}
#pragma warning restore 0169

			static IntPtr id_build;
			[global::Android.Runtime.RegisterAttribute ("build", "()Lcom/google/android/apps/analytics/Transaction;", "GetBuildHandler")]
			public virtual unsafe global::Com.Google.Android.Apps.Analytics.Transaction Build ()
			{
				if (id_build == IntPtr.Zero)
					id_build = JNIEnv.GetMethodID (class_ref, "build", "()Lcom/google/android/apps/analytics/Transaction;");
				// An exact Builder calls build virtually. A subclass calls the Java method
				// nonvirtually, so an override that calls base.Build() does not loop back through
				// n_Build.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Google.Android.Apps.Analytics.Transaction> (JNIEnv.CallObjectMethod (Handle, id_build), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Google.Android.Apps.Analytics.Transaction> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, id_build), JniHandleOwnership.TransferLocalRef);
			}

			static Delegate cb_setShippingCost_D;
#pragma warning disable 0169
			/// <summary>
			/// Connector for setShippingCost, creating its callback delegate on first use.
			/// </summary>
			static Delegate GetSetShippingCost_DHandler ()
			{
				if (cb_setShippingCost_D == null)
					cb_setShippingCost_D = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, double, IntPtr>) n_SetShippingCost_D);
				return cb_setShippingCost_D;
			}

			/// <summary>
			/// The double arrives as a plain value, so unlike the string setters there is nothing
			/// to convert.
			/// </summary>
			static IntPtr n_SetShippingCost_D (IntPtr jnienv, IntPtr native__this, double p0)
			{
				Builder __this = global::Java.Lang.Object.GetObject<Builder> (native__this, JniHandleOwnership.DoNotTransfer);
				global::Com.Google.Android.Apps.Analytics.Transaction.Builder __ret = __this.SetShippingCost (p0);
				return JNIEnv.ToLocalJniHandle (__ret);
			}
#pragma warning restore 0169

			static IntPtr id_setShippingCost_D;
			[global::Android.Runtime.RegisterAttribute ("setShippingCost", "(D)Lcom/google/android/apps/analytics/Transaction$Builder;", "GetSetShippingCost_DHandler")]
			public virtual unsafe global::Com.Google.Android.Apps.Analytics.Transaction.Builder SetShippingCost (double p0)
			{
				// The double is passed straight in a JValue, so this setter creates no local
				// reference and has none to free.
				if (id_setShippingCost_D == IntPtr.Zero)
					id_setShippingCost_D = JNIEnv.GetMethodID (class_ref, "setShippingCost", "(D)Lcom/google/android/apps/analytics/Transaction$Builder;");
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Google.Android.Apps.Analytics.Transaction.Builder> (JNIEnv.CallObjectMethod (Handle, id_setShippingCost_D, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Google.Android.Apps.Analytics.Transaction.Builder> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, id_setShippingCost_D, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
			}

			static Delegate cb_setStoreName_Ljava_lang_String_;
#pragma warning disable 0169
			static Delegate GetSetStoreName_Ljava_lang_String_Handler ()
			{
				if (cb_setStoreName_Ljava_lang_String_ == null)
					cb_setStoreName_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetStoreName_Ljava_lang_String_);
				return cb_setStoreName_Ljava_lang_String_;
			}

			static IntPtr n_SetStoreName_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				Builder __this = global::Java.Lang.Object.GetObject<Builder> (native__this, JniHandleOwnership.DoNotTransfer);
				// The Java store name is copied into a managed string before the override is
				// called.
				string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
				global::Com.Google.Android.Apps.Analytics.Transaction.Builder __ret = __this.SetStoreName (p0);
				return JNIEnv.ToLocalJniHandle (__ret);
			}
#pragma warning restore 0169

			static IntPtr id_setStoreName_Ljava_lang_String_;
			[global::Android.Runtime.RegisterAttribute ("setStoreName", "(Ljava/lang/String;)Lcom/google/android/apps/analytics/Transaction$Builder;", "GetSetStoreName_Ljava_lang_String_Handler")]
			public virtual unsafe global::Com.Google.Android.Apps.Analytics.Transaction.Builder SetStoreName (string p0)
			{
				if (id_setStoreName_Ljava_lang_String_ == IntPtr.Zero)
					id_setStoreName_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setStoreName", "(Ljava/lang/String;)Lcom/google/android/apps/analytics/Transaction$Builder;");
				// Local reference for the store name, kept until the Java call returns and deleted
				// right after.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				global::Com.Google.Android.Apps.Analytics.Transaction.Builder __ret;
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Apps.Analytics.Transaction.Builder> (JNIEnv.CallObjectMethod (Handle, id_setStoreName_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Apps.Analytics.Transaction.Builder> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, id_setStoreName_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
				// Deleted after the call whichever dispatch branch ran.
				JNIEnv.DeleteLocalRef (native_p0);
				return __ret;
			}

			static Delegate cb_setTotalTax_D;
#pragma warning disable 0169
			static Delegate GetSetTotalTax_DHandler ()
			{
				if (cb_setTotalTax_D == null)
					cb_setTotalTax_D = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, double, IntPtr>) n_SetTotalTax_D);
				return cb_setTotalTax_D;
			}

			static IntPtr n_SetTotalTax_D (IntPtr jnienv, IntPtr native__this, double p0)
			{
				Builder __this = global::Java.Lang.Object.GetObject<Builder> (native__this, JniHandleOwnership.DoNotTransfer);
				global::Com.Google.Android.Apps.Analytics.Transaction.Builder __ret = __this.SetTotalTax (p0);
				return JNIEnv.ToLocalJniHandle (__ret);
			}
#pragma warning restore 0169

			static IntPtr id_setTotalTax_D;
			[global::Android.Runtime.RegisterAttribute ("setTotalTax", "(D)Lcom/google/android/apps/analytics/Transaction$Builder;", "GetSetTotalTax_DHandler")]
			public virtual unsafe global::Com.Google.Android.Apps.Analytics.Transaction.Builder SetTotalTax (double p0)
			{
				if (id_setTotalTax_D == IntPtr.Zero)
					id_setTotalTax_D = JNIEnv.GetMethodID (class_ref, "setTotalTax", "(D)Lcom/google/android/apps/analytics/Transaction$Builder;");
				// Same split as the other setters: virtual dispatch for an exact Builder,
				// nonvirtual for a subclass, to avoid re-entering an override.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Google.Android.Apps.Analytics.Transaction.Builder> (JNIEnv.CallObjectMethod (Handle, id_setTotalTax_D, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Google.Android.Apps.Analytics.Transaction.Builder> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, id_setTotalTax_D, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
			}

		}
	}
}
