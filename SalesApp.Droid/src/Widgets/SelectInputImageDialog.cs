/*
 * Alert dialog offering two choices: use an existing photo or take a new one. Each button raises
 * its own event with argument 0, and the title and button labels come from string resources.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using SalesApp.Droid.Widgets.Interfaces;

namespace SalesApp.Droid.Widgets
{
	public class SelectInputImageDialog : AlertDialog
	{
		private Context context;
		private EditText barcodeNumber;
		
		public event EventHandler<int> OnUseExistingPhoto = delegate {};
		public event EventHandler<int> OnTakANewPhoto = delegate {};

		public SelectInputImageDialog (Context context) : base (context)
		{
			this.context = context;
			Initialize ();
		}

		public SelectInputImageDialog (IntPtr ptr, Android.Runtime.JniHandleOwnership handleOnwerShip) : base (ptr, handleOnwerShip)
		{ }
		
		public void SetBackgroundColor(Color color){
		}
		
		private void Initialize(){
			SetTitle (context.Resources.GetString (Resource.String.dialog_select_image_header_text));
			// SetButton and SetButton2 fill the first and second button slots; an AlertDialog
			// closes itself after either one is tapped.
			SetButton (context.Resources.GetString (Resource.String.dialog_select_image_existing_photo), OnExistingPhoto);
			SetButton2 (context.Resources.GetString (Resource.String.dialog_select_image_take_photo), OnTakNewPhoto);
		}
		
		private void OnExistingPhoto(object sender, DialogClickEventArgs e){
			// Both events start with an empty delegate, so they have a target even when nothing
			// subscribes.
			if (OnUseExistingPhoto != null) {
				OnUseExistingPhoto (this, 0);
			}
		}
		
		private void OnTakNewPhoto(object sender, DialogClickEventArgs e){
			if (OnTakANewPhoto != null) {
				OnTakANewPhoto (this, 0);
			}
		}
		
	}
}
