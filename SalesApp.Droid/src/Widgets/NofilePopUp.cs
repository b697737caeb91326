/*
 * Modal notice dialog with one OK button that closes it; touches outside the dialog do not close
 * it. Its Dismiss override closes the dialog only while the screen is on, and the bool overload
 * closes it only when passed true.
 */
using System;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Graphics;
using SalesApp.Droid.Widgets.Interfaces;

namespace SalesApp.Droid.Widgets
{
	public class NofilePopUp : Dialog, IBackgroundColorable
	{
		private Context context;
		public NofilePopUp (IntPtr intPtr, Android.Runtime.JniHandleOwnership handleOwnership) : base (intPtr, handleOwnership)
		{ }

		public NofilePopUp (Context context) : base (context, Resource.Style.DialogTheme)
		{
			this.context = context;
			Initialize ();
		}

		protected TypefaceButton ButtonOk 
		{
			get {
				return FindViewById<TypefaceButton>(Resource.Id.no_file_available_btn_ok);
			}
		}

		public override void Dismiss ()
		{
			// With the screen off, the call returns without closing, so the dialog stays up and a
			// later Dismiss is needed.
			var powerManager = (PowerManager)context.GetSystemService(Context.PowerService);
			if(powerManager.IsScreenOn) {
				base.Dismiss();
			}
		}

		public void Dismiss(bool dimissDefinitely){
			if (dimissDefinitely) {
				Dismiss();
			}
		}
		
		/// <summary>
		/// Sets the OK button's normal and focused background colors and its text color.
		/// </summary>
		public void Colorize(Color backgroundColor, Color backgroundColorFocus, Color fontColor){
			ButtonOk.SetBackgroundFocusColor(backgroundColor, backgroundColorFocus);
			ButtonOk.SetFontColor (fontColor);
		}
		public void SetBackgroundColor(Color color){}

		private void Initialize() {
			this.Window.RequestFeature (WindowFeatures.NoTitle);
			this.SetCanceledOnTouchOutside(false);

			SetContentView (Resource.Layout.no_file_available_popup_layout);
			
			ButtonOk.Click += OnButtonOkClick;
		}

		private void OnButtonOkClick(object sender, EventArgs e){
			Dismiss (true);
		}
	}
}
