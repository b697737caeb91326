/*
 * Exposes a Java class, galnolio/pdfrenderer/Annotation (a subclass of android.graphics.RectF),
 * and its nested Java enum Annotation$Type to managed code through JNI. The Java class and enum
 * class are found by name with JNIEnv.FindClass, and the results are kept in per-class static
 * handles. JNI method and field IDs are looked up on first use and cached in static IntPtr fields,
 * where zero means "not looked up yet". The public Annotation constructor creates and binds a new
 * Java object, while the protected and internal handle constructors wrap Java objects that already
 * exist. Each static Type property reads or writes one Java enum static field and hands back a
 * managed wrapper.
 */
using Android.Runtime;
using System;

namespace Galnolio.Pdfrenderer
{
	// Metadata.xml XPath class reference: path="/api/package[@name='galnolio.pdfrenderer']/class[@name='Annotation']"
	[global::Android.Runtime.Register ("galnolio/pdfrenderer/Annotation", DoNotGenerateAcw=true)]
	public class Annotation : global::Android.Graphics.RectF {
		/// <summary>
		/// Cached JNI method ID of the Java constructor with signature (FFFFI)V. It stays zero
		/// until an Annotation, not a subclass, is first constructed, and every later direct
		/// construction reuses it.
		/// </summary>
		static IntPtr id_ctor_FFFFI;
		/// <summary>
		/// Filled in through the ref argument of FindClass in class_ref. It is declared new so that
		/// this class keeps its own Java class handle, separate from the one the RectF binding uses
		/// for android.graphics.RectF.
		/// </summary>
		internal static new IntPtr java_class_handle;
		/// <summary>
		/// Resolves galnolio/pdfrenderer/Annotation on every read. It passes java_class_handle by
		/// reference so the lookup result can be kept there between calls. The constructor and the
		/// method ID lookup both depend on this being the Annotation class and not RectF.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("galnolio/pdfrenderer/Annotation", ref java_class_handle);
			}
		}
		/// <summary>
		/// Reports the Java class that this binding level stands for. The Java.Lang.Object
		/// machinery compares it, together with ThresholdType, against the runtime class and type,
		/// so it can tell a plain Annotation from a managed subclass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return Annotation.class_ref; }
		}


		/// <summary>
		/// Managed counterpart of ThresholdClass. A subclass that does not override this still
		/// reports Annotation, and that difference is how a subclass instance is recognised.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (Annotation); }
		}

		/// <summary>
		/// Wraps a Java object that already exists instead of creating one. The transfer value
		/// tells the base whether the wrapper takes over the given reference, and passing it on
		/// unchanged keeps that ownership decision with the caller.
		/// </summary>
		protected Annotation (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// The JNI signature (FFFFI)V reads as four float parameters (F F F F), one int parameter
		/// (I) and a void return (V), which matches p0 to p4. The base is given IntPtr.Zero with
		/// DoNotTransfer so that no Java object is created there, and this body creates the only
		/// one.
		/// </summary>
		[Register (".ctor", "(FFFFI)V", "")]
		public Annotation (float p0, float p1, float p2, float p3, int p4)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle means this wrapper is already bound to a Java object before the
			// body runs. Creating a second object here would replace that binding, so the
			// constructor returns early.
			if (Handle != IntPtr.Zero)
				return;


				// A managed subclass must get a Java object of its own generated Java type, not a
				// plain galnolio.pdfrenderer.Annotation. Otherwise its overrides would never be
				// reached from Java. So the constructor is resolved by signature against the
				// runtime type, and the cached Annotation method ID is not used.
				if (GetType () != typeof (Annotation)) {
					// The constructor is found from GetType() and the signature string, not from
					// the cached ID, because that ID belongs to the Annotation class itself.
					// TransferLocalRef hands the new local reference to the wrapper, so it is not
					// deleted separately here.
					SetHandle (JNIEnv.StartCreateInstance (GetType (), "(FFFFI)V", new JValue (p0), new JValue (p1), new JValue (p2), new JValue (p3), new JValue (p4)), JniHandleOwnership.TransferLocalRef);
					// FinishCreateInstance runs the Java constructor on the object whose handle
					// was just set, with the same five values in the same order. Because the
					// handle is set first, the wrapper is already bound when the Java constructor
					// runs.
					JNIEnv.FinishCreateInstance (Handle, "(FFFFI)V", new JValue (p0), new JValue (p1), new JValue (p2), new JValue (p3), new JValue (p4));
					// Returning here keeps the direct Annotation path below from creating a second
					// Java object for the same wrapper.
					return;
				}

				// <init> is the JNI name for a constructor. The method ID is resolved once against
				// class_ref and then reused for every later direct construction.
				if (id_ctor_FFFFI == IntPtr.Zero)
					id_ctor_FFFFI = JNIEnv.GetMethodID (class_ref, "<init>", "(FFFFI)V");
				// The direct path uses the cached class and method ID, which avoids the signature
				// lookup that the subclass path needs. The new object's local reference goes to
				// this wrapper through TransferLocalRef.
				SetHandle (JNIEnv.StartCreateInstance (Annotation.class_ref, Annotation.id_ctor_FFFFI, new JValue (p0), new JValue (p1), new JValue (p2), new JValue (p3), new JValue (p4)), JniHandleOwnership.TransferLocalRef);
				// Completes construction with exactly the arguments given to StartCreateInstance.
				// If the two calls got different values, the Java constructor would not run on
				// what was allocated.
				JNIEnv.FinishCreateInstance (Handle, Annotation.class_ref, Annotation.id_ctor_FFFFI, new JValue (p0), new JValue (p1), new JValue (p2), new JValue (p3), new JValue (p4));
		}
		
		// Metadata.xml XPath class reference: path="/api/package[@name='galnolio.pdfrenderer']/class[@name='Annotation.Type']"
		[global::Android.Runtime.Register ("galnolio/pdfrenderer/Annotation$Type", DoNotGenerateAcw=true)]
		public sealed class Type : global::Java.Lang.Enum {

			/// <summary>
			/// Inside Type, class_ref means Type.class_ref, which hides the outer
			/// Annotation.class_ref. Every field ID in this class is therefore looked up on
			/// Annotation$Type, and that matches the descriptor
			/// Lgalnolio/pdfrenderer/Annotation$Type;, where $ marks a nested Java class and L…;
			/// marks an object type.
			/// </summary>
			static IntPtr Type_A3D_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='galnolio.pdfrenderer']/class[@name='Annotation.Type']/field[@name='A3D']"
			[Register ("A3D")]
			public static global::Galnolio.Pdfrenderer.Annotation.Type A3d {
				// The field ID is cached on the first read. For example, the first read sees zero
				// and looks it up, and a second read skips straight to GetStaticObjectField.
				// GetObject turns the returned local reference into a Type wrapper and, through
				// TransferLocalRef, takes over that reference.
				get {
					if (Type_A3D_jfieldId == IntPtr.Zero)
						Type_A3D_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "A3D", "Lgalnolio/pdfrenderer/Annotation$Type;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, Type_A3D_jfieldId);
					return global::Java.Lang.Object.GetObject<global::Galnolio.Pdfrenderer.Annotation.Type> (__ret, JniHandleOwnership.TransferLocalRef);
				}
				// Shares the same cached field ID as the getter, so whichever runs first does the
				// lookup.
				set {
					if (Type_A3D_jfieldId == IntPtr.Zero)
						Type_A3D_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "A3D", "Lgalnolio/pdfrenderer/Annotation$Type;");
					// ToLocalJniHandle yields a fresh local reference to value's Java object. That
					// reference is only needed while SetStaticField runs.
					IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
					JNIEnv.SetStaticField (class_ref, Type_A3D_jfieldId, __ret);
					// Once SetStaticField has run, the Java static field refers to the object and
					// the local reference is no longer needed. Deleting it stops local references
					// from piling up when the setter is called repeatedly on one thread.
					JNIEnv.DeleteLocalRef (__ret);
				}
			}

			/// <summary>
			/// Field ID for CARET. Like every constant here, it is resolved separately from the
			/// others, so reading one constant never looks up another.
			/// </summary>
			static IntPtr Type_CARET_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='galnolio.pdfrenderer']/class[@name='Annotation.Type']/field[@name='CARET']"
			[Register ("CARET")]
			public static global::Galnolio.Pdfrenderer.Annotation.Type Caret {
				// Same read path as A3d. The only differences are the Java field name and the
				// cache field.
				get {
					if (Type_CARET_jfieldId == IntPtr.Zero)
						Type_CARET_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CARET", "Lgalnolio/pdfrenderer/Annotation$Type;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, Type_CARET_jfieldId);
					return global::Java.Lang.Object.GetObject<global::Galnolio.Pdfrenderer.Annotation.Type> (__ret, JniHandleOwnership.TransferLocalRef);
				}
				// Same write path as A3d: get the ID, make a temporary local reference, write the
				// field, release the reference.
				set {
					if (Type_CARET_jfieldId == IntPtr.Zero)
						Type_CARET_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CARET", "Lgalnolio/pdfrenderer/Annotation$Type;");
					IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
					JNIEnv.SetStaticField (class_ref, Type_CARET_jfieldId, __ret);
					JNIEnv.DeleteLocalRef (__ret);
				}
			}

			/// <summary>
			/// Field ID for CIRCLE. It stays zero until Circle is first read or written.
			/// </summary>
			static IntPtr Type_CIRCLE_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='galnolio.pdfrenderer']/class[@name='Annotation.Type']/field[@name='CIRCLE']"
			[Register ("CIRCLE")]
			public static global::Galnolio.Pdfrenderer.Annotation.Type Circle {
				// The returned wrapper stands for the Java object currently held in CIRCLE,
				// fetched again on every read and not kept in a managed field.
				get {
					if (Type_CIRCLE_jfieldId == IntPtr.Zero)
						Type_CIRCLE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CIRCLE", "Lgalnolio/pdfrenderer/Annotation$Type;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, Type_CIRCLE_jfieldId);
					return global::Java.Lang.Object.GetObject<global::Galnolio.Pdfrenderer.Annotation.Type> (__ret, JniHandleOwnership.TransferLocalRef);
				}
				set {
					if (Type_CIRCLE_jfieldId == IntPtr.Zero)
						Type_CIRCLE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CIRCLE", "Lgalnolio/pdfrenderer/Annotation$Type;");
					IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
					JNIEnv.SetStaticField (class_ref, Type_CIRCLE_jfieldId, __ret);
					JNIEnv.DeleteLocalRef (__ret);
				}
			}

			/// <summary>
			/// Field ID for FILEATTACHMENT. The Java field name must match the Register attribute
			/// and the lookup string exactly, or GetStaticFieldID finds nothing.
			/// </summary>
			static IntPtr Type_FILEATTACHMENT_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='galnolio.pdfrenderer']/class[@name='Annotation.Type']/field[@name='FILEATTACHMENT']"
			[Register ("FILEATTACHMENT")]
			public static global::Galnolio.Pdfrenderer.Annotation.Type Fileattachment {
				// Reads FILEATTACHMENT through the same get-ID, read-field, wrap sequence as the
				// other getters.
				get {
					if (Type_FILEATTACHMENT_jfieldId == IntPtr.Zero)
						Type_FILEATTACHMENT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "FILEATTACHMENT", "Lgalnolio/pdfrenderer/Annotation$Type;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, Type_FILEATTACHMENT_jfieldId);
					return global::Java.Lang.Object.GetObject<global::Galnolio.Pdfrenderer.Annotation.Type> (__ret, JniHandleOwnership.TransferLocalRef);
				}
				set {
					if (Type_FILEATTACHMENT_jfieldId == IntPtr.Zero)
						Type_FILEATTACHMENT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "FILEATTACHMENT", "Lgalnolio/pdfrenderer/Annotation$Type;");
					IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
					JNIEnv.SetStaticField (class_ref, Type_FILEATTACHMENT_jfieldId, __ret);
					JNIEnv.DeleteLocalRef (__ret);
				}
			}

			/// <summary>
			/// Field ID for FREETEXT, cached with the same zero check as the others.
			/// </summary>
			static IntPtr Type_FREETEXT_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='galnolio.pdfrenderer']/class[@name='Annotation.Type']/field[@name='FREETEXT']"
			[Register ("FREETEXT")]
			public static global::Galnolio.Pdfrenderer.Annotation.Type Freetext {
				// Every read crosses JNI with GetStaticObjectField; only the ID lookup is cached.
				get {
					if (Type_FREETEXT_jfieldId == IntPtr.Zero)
						Type_FREETEXT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "FREETEXT", "Lgalnolio/pdfrenderer/Annotation$Type;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, Type_FREETEXT_jfieldId);
					return global::Java.Lang.Object.GetObject<global::Galnolio.Pdfrenderer.Annotation.Type> (__ret, JniHandleOwnership.TransferLocalRef);
				}
				set {
					if (Type_FREETEXT_jfieldId == IntPtr.Zero)
						Type_FREETEXT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "FREETEXT", "Lgalnolio/pdfrenderer/Annotation$Type;");
					IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
					JNIEnv.SetStaticField (class_ref, Type_FREETEXT_jfieldId, __ret);
					JNIEnv.DeleteLocalRef (__ret);
				}
			}

			/// <summary>
			/// Field ID for HIGHLIGHT, resolved against Annotation$Type.
			/// </summary>
			static IntPtr Type_HIGHLIGHT_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='galnolio.pdfrenderer']/class[@name='Annotation.Type']/field[@name='HIGHLIGHT']"
			[Register ("HIGHLIGHT")]
			public static global::Galnolio.Pdfrenderer.Annotation.Type Highlight {
				// Wraps the local reference from GetStaticObjectField and hands its ownership to
				// the returned wrapper.
				get {
					if (Type_HIGHLIGHT_jfieldId == IntPtr.Zero)
						Type_HIGHLIGHT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "HIGHLIGHT", "Lgalnolio/pdfrenderer/Annotation$Type;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, Type_HIGHLIGHT_jfieldId);
					return global::Java.Lang.Object.GetObject<global::Galnolio.Pdfrenderer.Annotation.Type> (__ret, JniHandleOwnership.TransferLocalRef);
				}
				set {
					if (Type_HIGHLIGHT_jfieldId == IntPtr.Zero)
						Type_HIGHLIGHT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "HIGHLIGHT", "Lgalnolio/pdfrenderer/Annotation$Type;");
					IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
					JNIEnv.SetStaticField (class_ref, Type_HIGHLIGHT_jfieldId, __ret);
					JNIEnv.DeleteLocalRef (__ret);
				}
			}

			/// <summary>
			/// Field ID for INK. Its descriptor is the same enum type as all the other constants,
			/// so only the name changes between lookups.
			/// </summary>
			static IntPtr Type_INK_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='galnolio.pdfrenderer']/class[@name='Annotation.Type']/field[@name='INK']"
			[Register ("INK")]
			public static global::Galnolio.Pdfrenderer.Annotation.Type Ink {
				get {
					if (Type_INK_jfieldId == IntPtr.Zero)
						Type_INK_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "INK", "Lgalnolio/pdfrenderer/Annotation$Type;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, Type_INK_jfieldId);
					return global::Java.Lang.Object.GetObject<global::Galnolio.Pdfrenderer.Annotation.Type> (__ret, JniHandleOwnership.TransferLocalRef);
				}
				set {
					if (Type_INK_jfieldId == IntPtr.Zero)
						Type_INK_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "INK", "Lgalnolio/pdfrenderer/Annotation$Type;");
					IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
					JNIEnv.SetStaticField (class_ref, Type_INK_jfieldId, __ret);
					JNIEnv.DeleteLocalRef (__ret);
				}
			}

			/// <summary>
			/// Field ID for LINE, cached after the first access through either accessor.
			/// </summary>
			static IntPtr Type_LINE_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='galnolio.pdfrenderer']/class[@name='Annotation.Type']/field[@name='LINE']"
			[Register ("LINE")]
			public static global::Galnolio.Pdfrenderer.Annotation.Type Line {
				get {
					if (Type_LINE_jfieldId == IntPtr.Zero)
						Type_LINE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "LINE", "Lgalnolio/pdfrenderer/Annotation$Type;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, Type_LINE_jfieldId);
					return global::Java.Lang.Object.GetObject<global::Galnolio.Pdfrenderer.Annotation.Type> (__ret, JniHandleOwnership.TransferLocalRef);
				}
				set {
					if (Type_LINE_jfieldId == IntPtr.Zero)
						Type_LINE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "LINE", "Lgalnolio/pdfrenderer/Annotation$Type;");
					IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
					JNIEnv.SetStaticField (class_ref, Type_LINE_jfieldId, __ret);
					JNIEnv.DeleteLocalRef (__ret);
				}
			}

			/// <summary>
			/// Field ID for LINK, separate from LINE; the two names are told apart only by the
			/// string passed to GetStaticFieldID.
			/// </summary>
			static IntPtr Type_LINK_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='galnolio.pdfrenderer']/class[@name='Annotation.Type']/field[@name='LINK']"
			[Register ("LINK")]
			public static global::Galnolio.Pdfrenderer.Annotation.Type Link {
				get {
					if (Type_LINK_jfieldId == IntPtr.Zero)
						Type_LINK_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "LINK", "Lgalnolio/pdfrenderer/Annotation$Type;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, Type_LINK_jfieldId);
					return global::Java.Lang.Object.GetObject<global::Galnolio.Pdfrenderer.Annotation.Type> (__ret, JniHandleOwnership.TransferLocalRef);
				}
				set {
					if (Type_LINK_jfieldId == IntPtr.Zero)
						Type_LINK_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "LINK", "Lgalnolio/pdfrenderer/Annotation$Type;");
					IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
					JNIEnv.SetStaticField (class_ref, Type_LINK_jfieldId, __ret);
					JNIEnv.DeleteLocalRef (__ret);
				}
			}

			/// <summary>
			/// Field ID for MOVIE, cached on first use.
			/// </summary>
			static IntPtr Type_MOVIE_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='galnolio.pdfrenderer']/class[@name='Annotation.Type']/field[@name='MOVIE']"
			[Register ("MOVIE")]
			public static global::Galnolio.Pdfrenderer.Annotation.Type Movie {
				get {
					if (Type_MOVIE_jfieldId == IntPtr.Zero)
						Type_MOVIE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MOVIE", "Lgalnolio/pdfrenderer/Annotation$Type;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, Type_MOVIE_jfieldId);
					return global::Java.Lang.Object.GetObject<global::Galnolio.Pdfrenderer.Annotation.Type> (__ret, JniHandleOwnership.TransferLocalRef);
				}
				set {
					if (Type_MOVIE_jfieldId == IntPtr.Zero)
						Type_MOVIE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "MOVIE", "Lgalnolio/pdfrenderer/Annotation$Type;");
					IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
					JNIEnv.SetStaticField (class_ref, Type_MOVIE_jfieldId, __ret);
					JNIEnv.DeleteLocalRef (__ret);
				}
			}

			/// <summary>
			/// Field ID for POLYGON, cached on first use.
			/// </summary>
			static IntPtr Type_POLYGON_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='galnolio.pdfrenderer']/class[@name='Annotation.Type']/field[@name='POLYGON']"
			[Register ("POLYGON")]
			public static global::Galnolio.Pdfrenderer.Annotation.Type Polygon {
				get {
					if (Type_POLYGON_jfieldId == IntPtr.Zero)
						Type_POLYGON_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "POLYGON", "Lgalnolio/pdfrenderer/Annotation$Type;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, Type_POLYGON_jfieldId);
					return global::Java.Lang.Object.GetObject<global::Galnolio.Pdfrenderer.Annotation.Type> (__ret, JniHandleOwnership.TransferLocalRef);
				}
				set {
					if (Type_POLYGON_jfieldId == IntPtr.Zero)
						Type_POLYGON_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "POLYGON", "Lgalnolio/pdfrenderer/Annotation$Type;");
					IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
					JNIEnv.SetStaticField (class_ref, Type_POLYGON_jfieldId, __ret);
					JNIEnv.DeleteLocalRef (__ret);
				}
			}

			/// <summary>
			/// Field ID for POLYLINE; it has its own cache, even though the name begins with POLY
			/// like POLYGON.
			/// </summary>
			static IntPtr Type_POLYLINE_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='galnolio.pdfrenderer']/class[@name='Annotation.Type']/field[@name='POLYLINE']"
			[Register ("POLYLINE")]
			public static global::Galnolio.Pdfrenderer.Annotation.Type Polyline {
				get {
					if (Type_POLYLINE_jfieldId == IntPtr.Zero)
						Type_POLYLINE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "POLYLINE", "Lgalnolio/pdfrenderer/Annotation$Type;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, Type_POLYLINE_jfieldId);
					return global::Java.Lang.Object.GetObject<global::Galnolio.Pdfrenderer.Annotation.Type> (__ret, JniHandleOwnership.TransferLocalRef);
				}
				set {
					if (Type_POLYLINE_jfieldId == IntPtr.Zero)
						Type_POLYLINE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "POLYLINE", "Lgalnolio/pdfrenderer/Annotation$Type;");
					IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
					JNIEnv.SetStaticField (class_ref, Type_POLYLINE_jfieldId, __ret);
					JNIEnv.DeleteLocalRef (__ret);
				}
			}

			/// <summary>
			/// Field ID for POPUP, cached on first use.
			/// </summary>
			static IntPtr Type_POPUP_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='galnolio.pdfrenderer']/class[@name='Annotation.Type']/field[@name='POPUP']"
			[Register ("POPUP")]
			public static global::Galnolio.Pdfrenderer.Annotation.Type Popup {
				get {
					if (Type_POPUP_jfieldId == IntPtr.Zero)
						Type_POPUP_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "POPUP", "Lgalnolio/pdfrenderer/Annotation$Type;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, Type_POPUP_jfieldId);
					return global::Java.Lang.Object.GetObject<global::Galnolio.Pdfrenderer.Annotation.Type> (__ret, JniHandleOwnership.TransferLocalRef);
				}
				set {
					if (Type_POPUP_jfieldId == IntPtr.Zero)
						Type_POPUP_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "POPUP", "Lgalnolio/pdfrenderer/Annotation$Type;");
					IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
					JNIEnv.SetStaticField (class_ref, Type_POPUP_jfieldId, __ret);
					JNIEnv.DeleteLocalRef (__ret);
				}
			}

			/// <summary>
			/// Field ID for PRINTERMARK, cached on first use.
			/// </summary>
			static IntPtr Type_PRINTERMARK_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='galnolio.pdfrenderer']/class[@name='Annotation.Type']/field[@name='PRINTERMARK']"
			[Register ("PRINTERMARK")]
			public static global::Galnolio.Pdfrenderer.Annotation.Type Printermark {
				get {
					if (Type_PRINTERMARK_jfieldId == IntPtr.Zero)
						Type_PRINTERMARK_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PRINTERMARK", "Lgalnolio/pdfrenderer/Annotation$Type;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, Type_PRINTERMARK_jfieldId);
					return global::Java.Lang.Object.GetObject<global::Galnolio.Pdfrenderer.Annotation.Type> (__ret, JniHandleOwnership.TransferLocalRef);
				}
				set {
					if (Type_PRINTERMARK_jfieldId == IntPtr.Zero)
						Type_PRINTERMARK_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PRINTERMARK", "Lgalnolio/pdfrenderer/Annotation$Type;");
					IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
					JNIEnv.SetStaticField (class_ref, Type_PRINTERMARK_jfieldId, __ret);
					JNIEnv.DeleteLocalRef (__ret);
				}
			}

			/// <summary>
			/// Field ID for SCREEN, cached on first use.
			/// </summary>
			static IntPtr Type_SCREEN_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='galnolio.pdfrenderer']/class[@name='Annotation.Type']/field[@name='SCREEN']"
			[Register ("SCREEN")]
			public static global::Galnolio.Pdfrenderer.Annotation.Type Screen {
				get {
					if (Type_SCREEN_jfieldId == IntPtr.Zero)
						Type_SCREEN_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SCREEN", "Lgalnolio/pdfrenderer/Annotation$Type;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, Type_SCREEN_jfieldId);
					return global::Java.Lang.Object.GetObject<global::Galnolio.Pdfrenderer.Annotation.Type> (__ret, JniHandleOwnership.TransferLocalRef);
				}
				set {
					if (Type_SCREEN_jfieldId == IntPtr.Zero)
						Type_SCREEN_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SCREEN", "Lgalnolio/pdfrenderer/Annotation$Type;");
					IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
					JNIEnv.SetStaticField (class_ref, Type_SCREEN_jfieldId, __ret);
					JNIEnv.DeleteLocalRef (__ret);
				}
			}

			/// <summary>
			/// Field ID for SOUND, cached on first use.
			/// </summary>
			static IntPtr Type_SOUND_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='galnolio.pdfrenderer']/class[@name='Annotation.Type']/field[@name='SOUND']"
			[Register ("SOUND")]
			public static global::Galnolio.Pdfrenderer.Annotation.Type Sound {
				get {
					if (Type_SOUND_jfieldId == IntPtr.Zero)
						Type_SOUND_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SOUND", "Lgalnolio/pdfrenderer/Annotation$Type;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, Type_SOUND_jfieldId);
					return global::Java.Lang.Object.GetObject<global::Galnolio.Pdfrenderer.Annotation.Type> (__ret, JniHandleOwnership.TransferLocalRef);
				}
				set {
					if (Type_SOUND_jfieldId == IntPtr.Zero)
						Type_SOUND_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SOUND", "Lgalnolio/pdfrenderer/Annotation$Type;");
					IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
					JNIEnv.SetStaticField (class_ref, Type_SOUND_jfieldId, __ret);
					JNIEnv.DeleteLocalRef (__ret);
				}
			}

			/// <summary>
			/// Field ID for SQUARE, cached on first use.
			/// </summary>
			static IntPtr Type_SQUARE_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='galnolio.pdfrenderer']/class[@name='Annotation.Type']/field[@name='SQUARE']"
			[Register ("SQUARE")]
			public static global::Galnolio.Pdfrenderer.Annotation.Type Square {
				get {
					if (Type_SQUARE_jfieldId == IntPtr.Zero)
						Type_SQUARE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SQUARE", "Lgalnolio/pdfrenderer/Annotation$Type;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, Type_SQUARE_jfieldId);
					return global::Java.Lang.Object.GetObject<global::Galnolio.Pdfrenderer.Annotation.Type> (__ret, JniHandleOwnership.TransferLocalRef);
				}
				set {
					if (Type_SQUARE_jfieldId == IntPtr.Zero)
						Type_SQUARE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SQUARE", "Lgalnolio/pdfrenderer/Annotation$Type;");
					IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
					JNIEnv.SetStaticField (class_ref, Type_SQUARE_jfieldId, __ret);
					JNIEnv.DeleteLocalRef (__ret);
				}
			}

			/// <summary>
			/// Field ID for SQUIGGLY, cached on first use.
			/// </summary>
			static IntPtr Type_SQUIGGLY_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='galnolio.pdfrenderer']/class[@name='Annotation.Type']/field[@name='SQUIGGLY']"
			[Register ("SQUIGGLY")]
			public static global::Galnolio.Pdfrenderer.Annotation.Type Squiggly {
				get {
					if (Type_SQUIGGLY_jfieldId == IntPtr.Zero)
						Type_SQUIGGLY_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SQUIGGLY", "Lgalnolio/pdfrenderer/Annotation$Type;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, Type_SQUIGGLY_jfieldId);
					return global::Java.Lang.Object.GetObject<global::Galnolio.Pdfrenderer.Annotation.Type> (__ret, JniHandleOwnership.TransferLocalRef);
				}
				set {
					if (Type_SQUIGGLY_jfieldId == IntPtr.Zero)
						Type_SQUIGGLY_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SQUIGGLY", "Lgalnolio/pdfrenderer/Annotation$Type;");
					IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
					JNIEnv.SetStaticField (class_ref, Type_SQUIGGLY_jfieldId, __ret);
					JNIEnv.DeleteLocalRef (__ret);
				}
			}

			/// <summary>
			/// Field ID for STAMP, cached on first use.
			/// </summary>
			static IntPtr Type_STAMP_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='galnolio.pdfrenderer']/class[@name='Annotation.Type']/field[@name='STAMP']"
			[Register ("STAMP")]
			public static global::Galnolio.Pdfrenderer.Annotation.Type Stamp {
				get {
					if (Type_STAMP_jfieldId == IntPtr.Zero)
						Type_STAMP_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "STAMP", "Lgalnolio/pdfrenderer/Annotation$Type;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, Type_STAMP_jfieldId);
					return global::Java.Lang.Object.GetObject<global::Galnolio.Pdfrenderer.Annotation.Type> (__ret, JniHandleOwnership.TransferLocalRef);
				}
				set {
					if (Type_STAMP_jfieldId == IntPtr.Zero)
						Type_STAMP_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "STAMP", "Lgalnolio/pdfrenderer/Annotation$Type;");
					IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
					JNIEnv.SetStaticField (class_ref, Type_STAMP_jfieldId, __ret);
					JNIEnv.DeleteLocalRef (__ret);
				}
			}

			/// <summary>
			/// Field ID for STRIKEOUT, cached on first use.
			/// </summary>
			static IntPtr Type_STRIKEOUT_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='galnolio.pdfrenderer']/class[@name='Annotation.Type']/field[@name='STRIKEOUT']"
			[Register ("STRIKEOUT")]
			public static global::Galnolio.Pdfrenderer.Annotation.Type Strikeout {
				get {
					if (Type_STRIKEOUT_jfieldId == IntPtr.Zero)
						Type_STRIKEOUT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "STRIKEOUT", "Lgalnolio/pdfrenderer/Annotation$Type;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, Type_STRIKEOUT_jfieldId);
					return global::Java.Lang.Object.GetObject<global::Galnolio.Pdfrenderer.Annotation.Type> (__ret, JniHandleOwnership.TransferLocalRef);
				}
				set {
					if (Type_STRIKEOUT_jfieldId == IntPtr.Zero)
						Type_STRIKEOUT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "STRIKEOUT", "Lgalnolio/pdfrenderer/Annotation$Type;");
					IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
					JNIEnv.SetStaticField (class_ref, Type_STRIKEOUT_jfieldId, __ret);
					JNIEnv.DeleteLocalRef (__ret);
				}
			}

			/// <summary>
			/// Field ID for TEXT, cached on first use.
			/// </summary>
			static IntPtr Type_TEXT_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='galnolio.pdfrenderer']/class[@name='Annotation.Type']/field[@name='TEXT']"
			[Register ("TEXT")]
			public static global::Galnolio.Pdfrenderer.Annotation.Type Text {
				get {
					if (Type_TEXT_jfieldId == IntPtr.Zero)
						Type_TEXT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TEXT", "Lgalnolio/pdfrenderer/Annotation$Type;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, Type_TEXT_jfieldId);
					return global::Java.Lang.Object.GetObject<global::Galnolio.Pdfrenderer.Annotation.Type> (__ret, JniHandleOwnership.TransferLocalRef);
				}
				set {
					if (Type_TEXT_jfieldId == IntPtr.Zero)
						Type_TEXT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TEXT", "Lgalnolio/pdfrenderer/Annotation$Type;");
					IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
					JNIEnv.SetStaticField (class_ref, Type_TEXT_jfieldId, __ret);
					JNIEnv.DeleteLocalRef (__ret);
				}
			}

			/// <summary>
			/// Field ID for TRAPNET, cached on first use.
			/// </summary>
			static IntPtr Type_TRAPNET_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='galnolio.pdfrenderer']/class[@name='Annotation.Type']/field[@name='TRAPNET']"
			[Register ("TRAPNET")]
			public static global::Galnolio.Pdfrenderer.Annotation.Type Trapnet {
				get {
					if (Type_TRAPNET_jfieldId == IntPtr.Zero)
						Type_TRAPNET_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TRAPNET", "Lgalnolio/pdfrenderer/Annotation$Type;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, Type_TRAPNET_jfieldId);
					return global::Java.Lang.Object.GetObject<global::Galnolio.Pdfrenderer.Annotation.Type> (__ret, JniHandleOwnership.TransferLocalRef);
				}
				set {
					if (Type_TRAPNET_jfieldId == IntPtr.Zero)
						Type_TRAPNET_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TRAPNET", "Lgalnolio/pdfrenderer/Annotation$Type;");
					IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
					JNIEnv.SetStaticField (class_ref, Type_TRAPNET_jfieldId, __ret);
					JNIEnv.DeleteLocalRef (__ret);
				}
			}

			/// <summary>
			/// Field ID for UNDERLINE, cached on first use.
			/// </summary>
			static IntPtr Type_UNDERLINE_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='galnolio.pdfrenderer']/class[@name='Annotation.Type']/field[@name='UNDERLINE']"
			[Register ("UNDERLINE")]
			public static global::Galnolio.Pdfrenderer.Annotation.Type Underline {
				get {
					if (Type_UNDERLINE_jfieldId == IntPtr.Zero)
						Type_UNDERLINE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "UNDERLINE", "Lgalnolio/pdfrenderer/Annotation$Type;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, Type_UNDERLINE_jfieldId);
					return global::Java.Lang.Object.GetObject<global::Galnolio.Pdfrenderer.Annotation.Type> (__ret, JniHandleOwnership.TransferLocalRef);
				}
				set {
					if (Type_UNDERLINE_jfieldId == IntPtr.Zero)
						Type_UNDERLINE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "UNDERLINE", "Lgalnolio/pdfrenderer/Annotation$Type;");
					IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
					JNIEnv.SetStaticField (class_ref, Type_UNDERLINE_jfieldId, __ret);
					JNIEnv.DeleteLocalRef (__ret);
				}
			}

			/// <summary>
			/// Field ID for UNKNOWN. It is an ordinary named constant here, read and written the
			/// same way as the others.
			/// </summary>
			static IntPtr Type_UNKNOWN_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='galnolio.pdfrenderer']/class[@name='Annotation.Type']/field[@name='UNKNOWN']"
			[Register ("UNKNOWN")]
			public static global::Galnolio.Pdfrenderer.Annotation.Type Unknown {
				get {
					if (Type_UNKNOWN_jfieldId == IntPtr.Zero)
						Type_UNKNOWN_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "UNKNOWN", "Lgalnolio/pdfrenderer/Annotation$Type;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, Type_UNKNOWN_jfieldId);
					return global::Java.Lang.Object.GetObject<global::Galnolio.Pdfrenderer.Annotation.Type> (__ret, JniHandleOwnership.TransferLocalRef);
				}
				set {
					if (Type_UNKNOWN_jfieldId == IntPtr.Zero)
						Type_UNKNOWN_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "UNKNOWN", "Lgalnolio/pdfrenderer/Annotation$Type;");
					IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
					JNIEnv.SetStaticField (class_ref, Type_UNKNOWN_jfieldId, __ret);
					JNIEnv.DeleteLocalRef (__ret);
				}
			}

			/// <summary>
			/// Field ID for WATERMARK, cached on first use.
			/// </summary>
			static IntPtr Type_WATERMARK_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='galnolio.pdfrenderer']/class[@name='Annotation.Type']/field[@name='WATERMARK']"
			[Register ("WATERMARK")]
			public static global::Galnolio.Pdfrenderer.Annotation.Type Watermark {
				get {
					if (Type_WATERMARK_jfieldId == IntPtr.Zero)
						Type_WATERMARK_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "WATERMARK", "Lgalnolio/pdfrenderer/Annotation$Type;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, Type_WATERMARK_jfieldId);
					return global::Java.Lang.Object.GetObject<global::Galnolio.Pdfrenderer.Annotation.Type> (__ret, JniHandleOwnership.TransferLocalRef);
				}
				set {
					if (Type_WATERMARK_jfieldId == IntPtr.Zero)
						Type_WATERMARK_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "WATERMARK", "Lgalnolio/pdfrenderer/Annotation$Type;");
					IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
					JNIEnv.SetStaticField (class_ref, Type_WATERMARK_jfieldId, __ret);
					JNIEnv.DeleteLocalRef (__ret);
				}
			}

			/// <summary>
			/// Field ID for WIDGET, the last of the twenty-six constant IDs in this class.
			/// </summary>
			static IntPtr Type_WIDGET_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='galnolio.pdfrenderer']/class[@name='Annotation.Type']/field[@name='WIDGET']"
			[Register ("WIDGET")]
			public static global::Galnolio.Pdfrenderer.Annotation.Type Widget {
				get {
					if (Type_WIDGET_jfieldId == IntPtr.Zero)
						Type_WIDGET_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "WIDGET", "Lgalnolio/pdfrenderer/Annotation$Type;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, Type_WIDGET_jfieldId);
					return global::Java.Lang.Object.GetObject<global::Galnolio.Pdfrenderer.Annotation.Type> (__ret, JniHandleOwnership.TransferLocalRef);
				}
				set {
					if (Type_WIDGET_jfieldId == IntPtr.Zero)
						Type_WIDGET_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "WIDGET", "Lgalnolio/pdfrenderer/Annotation$Type;");
					IntPtr __ret = JNIEnv.ToLocalJniHandle (value);
					JNIEnv.SetStaticField (class_ref, Type_WIDGET_jfieldId, __ret);
					JNIEnv.DeleteLocalRef (__ret);
				}
			}

			/// <summary>
			/// Handle storage for Annotation$Type, kept apart from Annotation's own
			/// java_class_handle. It is declared new to hide the member of the same name from the
			/// Java.Lang.Enum binding.
			/// </summary>
			internal new static IntPtr java_class_handle;
			/// <summary>
			/// Resolves galnolio/pdfrenderer/Annotation$Type. Every static field lookup and access
			/// in this class goes through here.
			/// </summary>
			internal new static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("galnolio/pdfrenderer/Annotation$Type", ref java_class_handle);
				}
			}
			/// <summary>
			/// Tells the base binding that this level corresponds to Annotation$Type rather than
			/// java.lang.Enum.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return Type.class_ref; }
			}


			/// <summary>
			/// Managed type paired with ThresholdClass. The class is sealed, so no subclass can
			/// report a different type.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return typeof (Type); }
			}

			/// <summary>
			/// The only constructor, and it is internal. Managed callers get Type values from the
			/// static properties (through GetObject) or from Java, and never build new constants
			/// themselves.
			/// </summary>
			internal Type (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		}
	}
}
