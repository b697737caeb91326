/*
 * Wraps an existing Java Hit object in a managed peer; the only constructor adopts a JNI reference
 * under the given ownership mode.
 */
using System;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Android.App;
using Java.Net;



namespace Com.Google.Android.Apps.Analytics {
	[global::Android.Runtime.RegisterAttribute ("com/google/android/apps/analytics/Hit", DoNotGenerateAcw=true)]
	public class Hit : global::Java.Lang.Object {

		protected Hit (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

	}
}
