/*
 * Base activity that sets screen orientation by device type, logs lifecycle steps, shows a loading
 * dialog and shows or hides the soft keyboard on touch. GetView caches each lookup in the caller's
 * field and records it in Widgets, so OnDestroy can dispose those views. After OnDestroy, Widgets
 * is null and later lookups are no longer tracked.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.App;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using BelroNex.Mono;
using SalesApp.Droid.Widgets;
using System;
using System.Collections.Generic;

namespace SalesApp.Droid.Activities
{
	using View = Android.Views.View;
	[Activity]
	public class BaseActivity : FragmentActivity, View.IOnTouchListener
	{
		/// <summary>
		/// Casts the application context, so it throws if the app's Application class is not
		/// SalesAppApplication.
		/// </summary>
		public SalesAppApplication SalesAppApplication
		{
			get
			{
				return (SalesAppApplication)ApplicationContext;
			}
		}

		private ProgressDialog busyDialog;

		protected List<Android.Views.View> Widgets { get; private set; }

		public BaseActivity()
			: base()
		{
			Widgets = new List<Android.Views.View>();
		}
		/// <summary>
		/// The lookup runs only while the caller's field is null. It searches baseView when given,
		/// else the activity's content. A null result is stored and added to Widgets too, so the
		/// next call repeats the lookup.
		/// </summary>
		public T GetView<T>(int id, ref T field, Android.Views.View baseView = null)
			where T : Android.Views.View
		{
			if (field == null)
			{
                if (baseView == null)
                {
                    field = FindViewById<T>(id);
                }
                else
                {
                    field = baseView.FindViewById<T>(id);
                }

				if (Widgets != null)
				{
					Widgets.Add(field);
				}
			}

			return field;
		}

		protected override void OnCreate(Bundle bundle)
		{
			// Set before base.OnCreate so the activity starts in this orientation. Tablets follow
			// the sensor between both landscape directions, and other devices stay portrait.
			if (SalesAppApplication.IsTablet)
			{
				RequestedOrientation= ScreenOrientation.SensorLandscape;
			}
			else
			{
				RequestedOrientation = ScreenOrientation.Portrait;
			}

			base.OnCreate(bundle);
			Logger.Debug("BaseActivity", string.Format("Activity {0} is created.", ToString()));
		}

		protected override void OnDestroy()
		{
			if (Widgets != null && Widgets.Count > 0)
			{
				// dispose widget instances
				foreach (var view in Widgets)
				{
					if (view != null)
					{
						view.Dispose();
					}
				}

				// remove disposed items from collection
				Widgets.RemoveAll(item => item != null);
				// remove collection instance
				Widgets = null;
			}

			Logger.Debug("BaseActivity", string.Format("Activity {0} is destroyed.", ToString()));
			base.OnDestroy();
		}

		protected override void OnResume()
		{
			base.OnResume();
			Logger.Debug("BaseActivity", string.Format("Activity {0} is resumed.", ToString()));
		}

		protected void ShowBusyDialog()
		{
			// A new dialog is built only when none is showing, so repeated calls do not stack
			// dialogs. Because it is not cancelable, only HideBusyDialog closes it.
			if (busyDialog == null || !busyDialog.IsShowing)
			{
				busyDialog = new ProgressDialog(this);
				busyDialog.SetMessage(Resources.GetString(Resource.String.progress_loading));
				busyDialog.SetCancelable(false);
				busyDialog.Show();
			}
		}

		protected void HideBusyDialog()
		{
			if (busyDialog != null)
			{
				busyDialog.Dismiss();
				// Clearing the field makes a second HideBusyDialog call do nothing.
				busyDialog = null;
			}
		}

        public override void OnBackPressed()
        {
            base.OnBackPressed();
        }

		public bool OnTouch(Android.Views.View v, Android.Views.MotionEvent e)
		{
            var inputManager = (InputMethodManager)GetSystemService(Android.Content.Context.InputMethodService);
			if (v != null)
			{
				// Only a TypefaceEditText counts as a text field; touching any other view hides
				// the keyboard for its window.
				var isEditText = v is TypefaceEditText;
                if (isEditText)
                {
                    inputManager.ShowSoftInput(v, ShowFlags.Implicit);
                }
                else
                {
                    inputManager.HideSoftInputFromWindow(v.WindowToken, HideSoftInputFlags.None);
                }
			}
            // Returning false leaves the touch to the view's own handling, so a text field still
            // takes focus and can be edited.
            return false;
		}
	}
}
