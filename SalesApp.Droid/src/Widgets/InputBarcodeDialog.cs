/*
 * Dialog that asks for a barcode and a first letter. Initialize sets up the window and wires the
 * two buttons. OK raises OnEnterBarcodeNumber with a two-element array, the barcode text then the
 * first-letter text, and closes; Cancel closes without raising it. The view properties look up
 * their widgets on every access, so they work only after SetContentView.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Graphics;

using SalesApp.Droid.Widgets.Interfaces;

using Android.Views;
using Android.Widget;
using Android.Graphics.Drawables;

namespace SalesApp.Droid.Widgets
{
	public class InputBarcodeDialog : Dialog
	{
		private Context context;
		private EditText barcodeNumber;
		
		public event EventHandler<string[]> OnEnterBarcodeNumber = delegate {};

		public InputBarcodeDialog (Context context) : base (context)
		{
			this.context = context;
			Initialize ();
		}

		public InputBarcodeDialog (Context context, Color backgroundColor, Color fontColor) : base (context)
		{
			this.context = context;
			Initialize ();
			// Colorize runs after Initialize because the buttons exist only once the content view
			// is set.
			Colorize(backgroundColor, fontColor);
		}

		public InputBarcodeDialog (IntPtr ptr, Android.Runtime.JniHandleOwnership handleOnwerShip) : base (ptr, handleOnwerShip)
		{ }

		private TypefaceButton OkEnterBarcode 
		{
			get {
				return FindViewById<TypefaceButton>(Resource.Id.scanPopUpBarcodeBtnEnter);
			}
		}

		private TypefaceButton CancleEnterBarcode
		{
			get {
				return FindViewById<TypefaceButton>(Resource.Id.scanPopUpBarcodeBtnCancle);
			}
		}

		private TypefaceEditText Barcode
		{
			get {
				return FindViewById<TypefaceEditText>(Resource.Id.scanPopUpBarcodeInEdtBarcode);
			}
		}

		private TypefaceEditText FirstLetter
		{
			get {
				return FindViewById<TypefaceEditText>(Resource.Id.scanPopUpBarcodeInEdtText);
			}
		}

		public void SetBackgroundColor(Color color){
		}

		private void Initialize() {		
			// Android requires RequestFeature to come before SetContentView, so this order must
			// stay.
			this.Window.RequestFeature (WindowFeatures.NoTitle);			
			SetContentView (Resource.Layout.scan_popup_barcode);
			
			// A transparent window background leaves only the layout's own drawing visible.
			Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
			SetBackgroundColor(Context.Resources.GetColor(Resource.Color.scanPopUpBarcodeBackground));
			OkEnterBarcode.Click += OnOkButtonCLick;
			CancleEnterBarcode.Click += OnCancelClick;
		}

		private void OnOkButtonCLick(object sender, EventArgs e){
			string[] inputBarcode = new string[2];
			inputBarcode [0] = Barcode.Text;
			inputBarcode [1] = FirstLetter.Text;
			
			if (OnEnterBarcodeNumber != null) {
				OnEnterBarcodeNumber (this, inputBarcode);
			}

			Dismiss ();
		}

		private void OnCancelClick(object sender, EventArgs e){
			Dismiss ();
		}
			
		private void Colorize(Color backgroundColor, Color fontColor){
			// One rounded rectangle in the given color, with its radius taken from the
			// scanPopUpButtonRadius dimension, becomes the background of both buttons.
			GradientDrawable shape =  new GradientDrawable();
			shape.SetShape(ShapeType.Rectangle);
			shape.SetColor (backgroundColor);
			shape.SetCornerRadius (Context.Resources.GetDimension (Resource.Dimension.scanPopUpButtonRadius));
			
			OkEnterBarcode.SetBackgroundDrawable (shape);
			OkEnterBarcode.SetFontColor (fontColor);
			
			CancleEnterBarcode.SetBackgroundDrawable (shape);
			CancleEnterBarcode.SetFontColor (fontColor);
		}
	}
}
