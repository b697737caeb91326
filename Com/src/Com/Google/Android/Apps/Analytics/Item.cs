/*
 * Exposes the Java Item class and its nested Builder to managed code through JNI. Item only wraps
 * references that already exist. A Builder is made from two strings, a double and a long,
 * configured with SetItemName and SetItemCategory, and finished with Build, which wraps the
 * Java-made Item as a managed object. The class reference and each method ID are looked up once
 * and kept in static fields shared by all instances. Build and each setter also have a static
 * handler and native callback, so Java calls reach a managed subclass that overrides them.
 */
using System;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Android.App;
using Java.Net;



namespace Com.Google.Android.Apps.Analytics {
	[global::Android.Runtime.RegisterAttribute ("com/google/android/apps/analytics/Item", DoNotGenerateAcw=true)]
	public class Item : global::Java.Lang.Object {

		/// <summary>
		/// Wraps a Java reference that already exists; transfer tells the base class whether this
		/// wrapper now owns that reference.
		/// </summary>
		protected Item (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
		
		[global::Android.Runtime.RegisterAttribute ("com/google/android/apps/analytics/Item$Builder", DoNotGenerateAcw=true)]
		public class Builder : global::Java.Lang.Object {
			/// <summary>
			/// Class reference for Item$Builder, zero until class_ref is first read.
			/// </summary>
			internal static new IntPtr java_class_handle;
			internal static new IntPtr class_ref {
				get {
					// FindClass fills java_class_handle on the first read and returns the stored
					// value afterwards, so all method ID lookups below share one class reference.
					return JNIEnv.FindClass ("com/google/android/apps/analytics/Item$Builder", ref java_class_handle);
				}
			}

			/// <summary>
			/// ThresholdClass and ThresholdType mark the Java class boundary: an instance of
			/// exactly Builder dispatches virtually, and a subclass instance calls this Java class
			/// nonvirtually.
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

			static IntPtr id_ctor_Ljava_lang_String_Ljava_lang_String_DJ;
			[global::Android.Runtime.RegisterAttribute (".ctor", "(Ljava/lang/String;Ljava/lang/String;DJ)V", "")]
			public unsafe  Builder (string p0, string p1, double p2, long p3)
				: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// A handle is already set when the Java side created this peer first, and a second
				// Java object must not be made for it.
				if (Handle != IntPtr.Zero)
					return;
			
				IntPtr native_p0 = JNIEnv.NewString (p0);
				IntPtr native_p1 = JNIEnv.NewString (p1);
				// A managed subclass needs a Java object of its own wrapper class so Java can
				// reach its overrides; CreateInstance builds one from GetType() using the same
				// constructor signature.
				if (GetType () != typeof (Builder)) {
					SetHandle (
						JNIEnv.CreateInstance (GetType (), "(Ljava/lang/String;Ljava/lang/String;DJ)V", new JValue[] {
							new JValue (native_p0),
							new JValue (native_p1),
							new JValue (p2),
							new JValue (p3)
						}),
						JniHandleOwnership.TransferLocalRef);
					// The Java strings were only arguments, so their local references are freed;
					// the new object's reference was handed to SetHandle.
					JNIEnv.DeleteLocalRef (native_p0);
					JNIEnv.DeleteLocalRef (native_p1);
					return;
				}
			
				// The constructor's method ID is resolved on the first direct construction and
				// reused by every later one.
				if (id_ctor_Ljava_lang_String_Ljava_lang_String_DJ == IntPtr.Zero)
					id_ctor_Ljava_lang_String_Ljava_lang_String_DJ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;Ljava/lang/String;DJ)V");
				// TransferLocalRef gives NewObject's local reference to this wrapper, which then
				// takes charge of releasing it.
				SetHandle (
						JNIEnv.NewObject (class_ref, id_ctor_Ljava_lang_String_Ljava_lang_String_DJ, new JValue (native_p0), new JValue (native_p1), new JValue (p2), new JValue (p3)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}

			/// <summary>
			/// Held in a static field so one delegate instance serves the native registration and
			/// stays reachable.
			/// </summary>
			static Delegate cb_build;
#pragma warning disable 0169
			/// <summary>
			/// Named as the connector in Build's RegisterAttribute; used when registering native
			/// methods for a subclass that overrides Build.
			/// </summary>
			static Delegate GetBuildHandler ()
			{
				if (cb_build == null)
					cb_build = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Build);
				return cb_build;
			}

			static IntPtr n_Build (IntPtr jnienv, IntPtr native__this)
			{
				// DoNotTransfer because the incoming reference stays owned by the JNI call frame;
				// calling the virtual Build lets a subclass override run.
				Builder __this = global::Java.Lang.Object.GetObject<Builder> (native__this, JniHandleOwnership.DoNotTransfer);
				// The Java caller gets a fresh local reference to the returned Item.
				return JNIEnv.ToLocalJniHandle (__this.Build ());
			}
#pragma warning restore 0169

			static IntPtr id_build;
			[global::Android.Runtime.RegisterAttribute ("build", "()Lcom/google/android/apps/analytics/Item;", "GetBuildHandler")]
			public virtual unsafe global::Com.Google.Android.Apps.Analytics.Item Build ()
			{
				if (id_build == IntPtr.Zero)
					id_build = JNIEnv.GetMethodID (class_ref, "build", "()Lcom/google/android/apps/analytics/Item;");
				// Exact type makes an ordinary virtual call. A subclass calls the Java
				// implementation nonvirtually, so base.Build() inside an override does not go back
				// through n_Build into the same override.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Google.Android.Apps.Analytics.Item> (JNIEnv.CallObjectMethod (Handle, id_build), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Google.Android.Apps.Analytics.Item> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, id_build), JniHandleOwnership.TransferLocalRef);
			}

			static Delegate cb_setItemCategory_Ljava_lang_String_;
#pragma warning disable 0169
			static Delegate GetSetItemCategory_Ljava_lang_String_Handler ()
			{
				if (cb_setItemCategory_Ljava_lang_String_ == null)
					cb_setItemCategory_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetItemCategory_Ljava_lang_String_);
				return cb_setItemCategory_Ljava_lang_String_;
			}

			static IntPtr n_SetItemCategory_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				Builder __this = global::Java.Lang.Object.GetObject<Builder> (native__this, JniHandleOwnership.DoNotTransfer);
				// The Java string is copied into a managed string before the override sees it.
				string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
				global::Com.Google.Android.Apps.Analytics.Item.Builder __ret = __this.SetItemCategory (p0);
				return JNIEnv.ToLocalJniHandle (__ret);
			}
#pragma warning restore 0169

			static IntPtr id_setItemCategory_Ljava_lang_String_;
			[global::Android.Runtime.RegisterAttribute ("setItemCategory", "(Ljava/lang/String;)Lcom/google/android/apps/analytics/Item$Builder;", "GetSetItemCategory_Ljava_lang_String_Handler")]
			public virtual unsafe global::Com.Google.Android.Apps.Analytics.Item.Builder SetItemCategory (string p0)
			{
				if (id_setItemCategory_Ljava_lang_String_ == IntPtr.Zero)
					id_setItemCategory_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setItemCategory", "(Ljava/lang/String;)Lcom/google/android/apps/analytics/Item$Builder;");
				// Local reference for the argument; it must outlive the Java call and is deleted
				// right after it.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				global::Com.Google.Android.Apps.Analytics.Item.Builder __ret;
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Apps.Analytics.Item.Builder> (JNIEnv.CallObjectMethod (Handle, id_setItemCategory_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Apps.Analytics.Item.Builder> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, id_setItemCategory_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
				JNIEnv.DeleteLocalRef (native_p0);
				return __ret;
			}

			static Delegate cb_setItemName_Ljava_lang_String_;
#pragma warning disable 0169
			static Delegate GetSetItemName_Ljava_lang_String_Handler ()
			{
				if (cb_setItemName_Ljava_lang_String_ == null)
					cb_setItemName_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetItemName_Ljava_lang_String_);
				return cb_setItemName_Ljava_lang_String_;
			}

			static IntPtr n_SetItemName_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				Builder __this = global::Java.Lang.Object.GetObject<Builder> (native__this, JniHandleOwnership.DoNotTransfer);
				string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
				global::Com.Google.Android.Apps.Analytics.Item.Builder __ret = __this.SetItemName (p0);
				return JNIEnv.ToLocalJniHandle (__ret);
			}
#pragma warning restore 0169

			static IntPtr id_setItemName_Ljava_lang_String_;
			[global::Android.Runtime.RegisterAttribute ("setItemName", "(Ljava/lang/String;)Lcom/google/android/apps/analytics/Item$Builder;", "GetSetItemName_Ljava_lang_String_Handler")]
			public virtual unsafe global::Com.Google.Android.Apps.Analytics.Item.Builder SetItemName (string p0)
			{
				if (id_setItemName_Ljava_lang_String_ == IntPtr.Zero)
					id_setItemName_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setItemName", "(Ljava/lang/String;)Lcom/google/android/apps/analytics/Item$Builder;");
				IntPtr native_p0 = JNIEnv.NewString (p0);
				global::Com.Google.Android.Apps.Analytics.Item.Builder __ret;
				// Same dispatch rule as Build: virtual for an exact Builder, nonvirtual to the
				// Java method for a subclass.
				if (GetType () == ThresholdType)
					__ret = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Apps.Analytics.Item.Builder> (JNIEnv.CallObjectMethod (Handle, id_setItemName_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
				else
					__ret = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Apps.Analytics.Item.Builder> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, id_setItemName_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
				JNIEnv.DeleteLocalRef (native_p0);
				return __ret;
			}

		}
	}
}
