using System;
using Android.App;
using Android.Runtime;

namespace SalesApp.Droid
{
	/// <summary>
	/// The application object. AppData and UserData are static so that code without an activity
	/// at hand reaches them; State and IsTablet belong to the running application.
	/// </summary>
	[Application]
	public class SalesAppApplication : Application
	{
		/// <summary>
		/// State is made here, before OnCreate, because widgets read it while they are inflated.
		/// </summary>
		public SalesAppApplication(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
			State = new SalesAppApplicationState();
		}

		public static AppData AppData { get; set; }

		/// <summary>
		/// Always the data of the user who is logged in now, or null when nobody is.
		/// </summary>
		public static UserData UserData
		{
			get { return AppData.ActiveUserData; }
		}

		public SalesAppApplicationState State { get; private set; }

		public bool IsTablet { get; private set; }

		/// <summary>
		/// The item MediaPreviewActivity shows; set just before that activity starts.
		/// </summary>
		public Thing ThingToView { get; set; }

		public override void OnCreate()
		{
			base.OnCreate();
			// values-sw600dp sets isTablet, so the flag is known before the first activity starts.
			IsTablet = Resources.GetBoolean(Resource.Boolean.isTablet);
			// On a device SALESAPP_BACKEND is unset and the login screen picks the host itself.
			State.Backend = System.Environment.GetEnvironmentVariable("SALESAPP_BACKEND");
			AppData = AppData.CreateNew();
		}
	}
}
