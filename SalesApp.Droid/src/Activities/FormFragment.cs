/*
 * Shows a session's configurable info form and, beside it, a side module for capturing visitor
 * data. Data can come from scanning an AZTEC, PDF417 or QR code, from a typed barcode, or from a
 * badge photo taken with the camera or picked from the gallery. OnActivityCreated applies theme
 * colours and builds the form sections from the active topic's ProductCatalogueInfo view config.
 * It then chooses the side module from that config's SideModule value. OnResume and OnPause attach
 * and detach the cancel and close-session handlers, which belong to the hosting activity. Typed
 * barcodes and photos are written to the user's DocumentRequest and saved.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Android.OS;
using Android.App;
using Android.Net;
using Android.Content;
using Android.Content.PM;
using Android.Database;
using Android.Provider;
using Android.Views;
using Android.Widget;
using Android.Views.InputMethods;
using Android.Graphics.Drawables;
using SalesApp.Droid.Utils;
using SalesApp.Modules.ProductCatalogue;
using SalesApp.Droid.Widgets;
using ZXing.Mobile;
using System.Threading.Tasks;
using SalesApp.Droid.Fragments;
using Java.IO;
using System.Diagnostics;
using ZXing.Common;
using ZXing;
using Android.Graphics;
using System.IO;
using ZXing.QrCode;
using System.Text;

namespace SalesApp.Droid.Activities {
	using View = Android.Views.View;
	/// <summary>
	/// Also handles touches on the form container, to show or hide the soft keyboard.
	/// </summary>
	[Activity ()]
	public class FormFragment : BaseFragment, View.IOnTouchListener
	{
		/// <summary>
		/// Latest email field reported by FormSectionList through AddedEmailEditText.
		/// </summary>
		FormSingleEditText emailEditText;
		FormSectionList formSectionList;
		LinearLayout formContent;

		LinearLayout barcodeLayout;
		LinearLayout makePhotoLayout;
		LinearLayout enterBarcodeLayout;
		LinearLayout barcodeLayoutWithtitle;
		TypefaceTextView barcodeTextView;
		TypefaceTextView enterBarcodeTextView;
		TypefaceTextView makePhotoTextView;
		TypefaceTextView inputBarcodeTextView;
		TypefaceTextView barcodeTitle;

		/// <summary>
		/// Created in InitializeInfoModule for the four known side modules and stays null
		/// otherwise; ScanZxing parses scan results with it.
		/// </summary>
		InfoModule infoModule;
		/// <summary>
		/// Kept so a second tap while the dialog is showing does not open another one.
		/// </summary>
		InputBarcodeDialog enterBarcodeDialog;
		SelectInputImageDialog selectInputImageDialog;
		/// <summary>
		/// Target file for the camera app, set in OnTakANewPhoto and read back in OnActivityResult
		/// for camera results.
		/// </summary>
		Java.IO.File badgePicFile;
		public Action<ZXing.Result> ZxingCallback { get; set; }  

		protected FormSectionList FormSectionList
		{
			get
			{
				// Passes the backing field by reference to the base class GetView, along with the
				// layout id.
				return GetView<FormSectionList> (Resource.Id.form_section_list, ref formSectionList);
			}
		}


		/// <summary>
		/// Looked up on the hosting activity on every access, not cached, because the button lives
		/// in the activity layout; tablet and phone layouts use different ids.
		/// </summary>
		protected TypefaceButton CancelButton
		{
			get
			{
				if(SalesAppApplication.IsTablet){
					return Activity.FindViewById<TypefaceButton>(SalesApp.Droid.Resource.Id.cancelOrderButton);					
				}else{
					return Activity.FindViewById<TypefaceButton>(SalesApp.Droid.Resource.Id.cancelOrderButtonPhone);					
				}
			}
		}

		/// <summary>
		/// Same lookup rule as CancelButton: activity-level view, with the id chosen by IsTablet.
		/// </summary>
		protected TypefaceButton CloseSessionButton
		{
			get
			{
				if(SalesAppApplication.IsTablet){
					return Activity.FindViewById<TypefaceButton>(SalesApp.Droid.Resource.Id.closeSessionButton);					
				}else{
					return Activity.FindViewById<TypefaceButton>(SalesApp.Droid.Resource.Id.closeSessionButtonPhone);					
				}
			}
		}
		protected TypefaceTextView InputBarcodeTextView
		{
			get
			{
				return GetView<TypefaceTextView> (Resource.Id.inputBarcodeTextViewTablet, ref inputBarcodeTextView);
			}
		}


		protected TypefaceTextView BarcodeTextView
		{
			get
			{
				return GetView<TypefaceTextView> (Resource.Id.barcodeTextViewTablet, ref barcodeTextView);
			}
		}

		protected TypefaceTextView EnterBarcodeTextView
		{
			get
			{
				return GetView<TypefaceTextView> (Resource.Id.enterBarcodeTextViewTablet, ref enterBarcodeTextView);
			}
		}

		protected TypefaceTextView MakePhotoTextView
		{
			get
			{
				return GetView<TypefaceTextView> (Resource.Id.photoTextViewTablet, ref makePhotoTextView);
			}
		}

		protected TypefaceTextView BarcodeTitle
		{
			get
			{
				return GetView<TypefaceTextView> (Resource.Id.barcode_title, ref barcodeTitle);
			}
		}


		protected LinearLayout BarcodeLayout
		{
			get
			{
				return GetView<LinearLayout> (Resource.Id.barcodeLayoutTablet, ref barcodeLayout);
			}
		}


		protected LinearLayout EnterBarcodeLayout
		{
			get
			{
				return GetView<LinearLayout> (Resource.Id.enterBarcodeLayoutTablet, ref enterBarcodeLayout);
			}
		}

		protected LinearLayout MakePhotoLayout
		{
			get
			{
				return GetView<LinearLayout> (Resource.Id.photoLayoutTablet, ref makePhotoLayout);
			}
		}

		protected LinearLayout BarcodeLayoutWithtitle
		{
			get
			{
				return GetView<LinearLayout> (Resource.Id.barcode_layout_with_title, ref barcodeLayoutWithtitle);
			}
		}

		protected LinearLayout FormContent
		{
			get
			{
				return GetView<LinearLayout> (Resource.Id.orderformContent, ref formContent);
			}
		}



		/// <summary>
		/// Returns true, so the touch is consumed here. A TypefaceEditText asks for the keyboard
		/// implicitly; any other view hides it from that view's window.
		/// </summary>
		public bool OnTouch (View v, MotionEvent e)
		{
			var imm = (InputMethodManager) Activity.GetSystemService (Context.InputMethodService);
			if(v != null){
				if (v is TypefaceEditText) {
					imm.ShowSoftInput (v, ShowFlags.Implicit);
				} else {
					imm.HideSoftInputFromWindow (v.WindowToken, HideSoftInputFlags.None);			
				}
			}

			return true;
		}

		public override void OnActivityCreated (Android.OS.Bundle savedInstanceState){
			base.OnActivityCreated (savedInstanceState);
			// Subscribed before InitializeForm, so the handler is in place when SetSections builds
			// the fields.
			FormSectionList.AddedEmailEditText += AddedEmailEditTextHandler;

			SetColors ();
			InitializeForm ();
			InitializeInfoModule ();
			FormContent.SetOnTouchListener (this);
			// The phone layout has no separate form activity; the shared HomeActivity top bar is
			// relabelled as back and search buttons with matching colours.
			if (!SalesAppApplication.IsTablet) {
				var activity = this.Activity as HomeActivity;
				if (activity != null) {
					activity.TopBarPhone.FirstButton.Text = Resources.GetString (SalesApp.Droid.Resource.String.home_title_back);		
					activity.TopBarPhone.SecondButton.Text = Resources.GetString (SalesApp.Droid.Resource.String.home_title_search);
				
					// Color.ParseColor throws on a string it cannot read, so these state values
					// must be colour strings such as "#RRGGBB".
					Color selectionFontColor = Color.ParseColor (this.SalesAppApplication.State.ProductCatalogueCategoryTableSelectionFontColor);
					Color blueButtonFontColor = Color.ParseColor (this.SalesAppApplication.State.BlueButtonFontColor);
					Color blueButtonFocusColor = Color.ParseColor (this.SalesAppApplication.State.BlueButtonFocus);
					Color separatorColor = Color.ParseColor (this.SalesAppApplication.State.ProductCatalogueCategorySeparatorColor);
					Color grayButtonFocusColor = Color.ParseColor (this.SalesAppApplication.State.GrayButtonFocus);

					activity.TopBarPhone.FirstButton.SetBackgroundFocusColor (separatorColor, grayButtonFocusColor);
					activity.TopBarPhone.FirstButton.SetFontColor (Color.Black);
					activity.TopBarPhone.SecondButton.SetBackgroundFocusColor (selectionFontColor, blueButtonFocusColor);
					activity.TopBarPhone.SecondButton.SetFontColor (blueButtonFontColor);

					activity.TopBarPhone.FirstButton.Visibility = ViewStates.Visible;
					activity.TopBarPhone.SecondButton.Visibility = ViewStates.Visible;
				}
			}
		}

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// attachToRoot is false because the fragment framework adds the returned view to the
			// container itself.
			return inflater.Inflate (Resource.Layout.OrderForm, container, false);
		}

		void AddedEmailEditTextHandler (object sender, FormSingleEditText emailEditText)
		{
			this.emailEditText = emailEditText;
		}

		/// <summary>
		/// Detaches the button handlers first. On a tablet the form fills its own activity, so the
		/// keyboard is hidden and the activity finished. On a phone only this fragment is removed
		/// from HomeActivity.
		/// </summary>
		void CancelButtonClick (object sender, EventArgs args)
		{
			RemoveEvents ();
			if(SalesAppApplication.IsTablet){
				var imm = (InputMethodManager) Activity.GetSystemService (Context.InputMethodService);
				imm.HideSoftInputFromWindow (this.View.WindowToken, HideSoftInputFlags.None);
				Activity.Finish ();
			}else{
				(this.Activity as HomeActivity).RemoveFragment(this);
			}
		}

		/// <summary>
		/// Click handlers are attached on resume and removed in OnPause, keeping a single
		/// subscription each time the fragment becomes visible again. The email field handler,
		/// first attached in OnActivityCreated, is attached again after a pause.
		/// </summary>
		public override void OnResume ()
		{
			base.OnResume ();
			// Removing before adding keeps one subscription on the first resume, where
			// OnActivityCreated has already added the handler.
			FormSectionList.AddedEmailEditText -= AddedEmailEditTextHandler;
			FormSectionList.AddedEmailEditText += AddedEmailEditTextHandler;
			CancelButton.Click += CancelButtonClick;
			CloseSessionButton.Click += CloseSessionButtonClick;
			CancelButton.Visibility = ViewStates.Visible;
			CloseSessionButton.Visibility = ViewStates.Visible;
		}

		public override void OnPause ()
		{
			// The buttons belong to the activity, so they are hidden on pause, and their handlers
			// dropped, when another screen takes over.
			base.OnPause ();
			RemoveEvents ();
			CancelButton.Visibility = ViewStates.Invisible;
			CloseSessionButton.Visibility = ViewStates.Invisible;
			FormSectionList.AddedEmailEditText -= AddedEmailEditTextHandler;
		}

		void RemoveEvents(){
			CancelButton.Click -= CancelButtonClick;
			CloseSessionButton.Click -= CloseSessionButtonClick;
		}

		/// <summary>
		/// Submits and then saves the active DocumentRequest before leaving the screen. Leaving
		/// works as in CancelButtonClick, except that RemoveEvents is not called here first.
		/// </summary>
		void CloseSessionButtonClick (object sender, EventArgs args)
		{
			SalesAppApplication.AppData.ActiveUserData.DocumentRequest.Submit();
			SalesAppApplication.AppData.ActiveUserData.DocumentRequest.Save();

			if(SalesAppApplication.IsTablet){
				var imm = (InputMethodManager) Activity.GetSystemService (Context.InputMethodService);
				imm.HideSoftInputFromWindow (this.View.WindowToken, HideSoftInputFlags.None);
				Activity.Finish ();

			}else{
				(this.Activity as HomeActivity).RemoveFragment(this);				
			}
		}

		void SetColors ()
		{

			Color selectionFontColor = Color.ParseColor (this.SalesAppApplication.State.ProductCatalogueCategoryTableSelectionFontColor);
			Color blueButtonFocusColor = Color.ParseColor (this.SalesAppApplication.State.BlueButtonFocus);
			Color separatorColor = Color.ParseColor (this.SalesAppApplication.State.ProductCatalogueCategorySeparatorColor);
			Color grayButtonFocusColor = Color.ParseColor (this.SalesAppApplication.State.GrayButtonFocus);
			Color blueButtonFontColor = Color.ParseColor (this.SalesAppApplication.State.BlueButtonFontColor);

			CloseSessionButton.SetFontColor (blueButtonFontColor);
			CloseSessionButton.SetBackgroundColor (selectionFontColor);
		
			// The cancel button gets the gray separator and focus colours; the close-session
			// button gets the selection colour with blue text.
			CancelButton.SetBackgroundFocusColor (separatorColor, grayButtonFocusColor);

			BarcodeTextView.SetTextColor (Color.ParseColor(this.SalesAppApplication.State.ProductCatalogueCategoryTableFontColor));
			MakePhotoTextView.SetTextColor (Color.ParseColor(this.SalesAppApplication.State.ProductCatalogueCategoryTableFontColor));
			EnterBarcodeTextView.SetTextColor (Color.ParseColor(this.SalesAppApplication.State.ProductCatalogueCategoryTableFontColor));
			InputBarcodeTextView.SetTextColor (Color.ParseColor(this.SalesAppApplication.State.ProductCatalogueCategoryTableFontColor));

			// One drawable instance with rounded corners is set as the background of all three
			// capture tiles, so they share its colour and radius.
			GradientDrawable gradientDrawable = new GradientDrawable ();
			gradientDrawable.SetSize(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
			gradientDrawable.SetColor(Color.ParseColor(this.SalesAppApplication.State.ProductCatalogueProductTableBackgroundColor));
			gradientDrawable.SetCornerRadius (Resources.GetDimension(Resource.Dimension.corner_radios));
			BarcodeLayout.SetBackgroundDrawable (gradientDrawable);
			MakePhotoLayout.SetBackgroundDrawable (gradientDrawable);
			EnterBarcodeLayout.SetBackgroundDrawable (gradientDrawable);
		}

		void InitializeForm ()
		{
			// Form text is black whatever the theme font colour, on the product table background
			// colour.
			var fontColorModel = new FormEditTextColorModel ();
			fontColorModel.FontColor = Color.Black;
			fontColorModel.BackgroundColor = Color.ParseColor(this.SalesAppApplication.State.ProductCatalogueProductTableBackgroundColor);

			if(SalesAppApplication.UserData.ActiveTopic != null){
				SalesApp.View mainCatalog = SalesAppApplication.UserData.ActiveTopic.RootView;
				// Takes the first child of the topic's root view whose Kind is exactly
				// "ProductCatalogueInfo"; without an active topic or such a view, the form stays
				// empty.
				var formView = mainCatalog.Children().Where (v => v.Kind == "ProductCatalogueInfo").FirstOrDefault ();
				if (formView != null) {
					var infoViewConfig = formView.Config<InfoViewConfig> ();
					// Fields are bound to the session's active DocumentRequest, so values come
					// from and go to that request.
					FormSectionList.SetSections (infoViewConfig.Sections, SalesAppApplication.AppData.ActiveUserData.DocumentRequest, fontColorModel, this.SalesAppApplication.IsTablet);
				}
			}
		}

		/// <summary>
		/// Click handler of the scan tile; it is attached only by QrEntryInfoModule.
		/// </summary>
		async void OnBarcodeLayoutClick (object sender, EventArgs e)
		{
			ScanZxing();
		}


		/// <summary>
		/// Fills the form with two built-in sample sections covering the email, name, radio, multi,
		/// consent and text field kinds. They are bound to a new DocumentRequest rather than the
		/// session's. One dictionary instance serves as Values for every sample field.
		/// </summary>
		void InitializeWithFakeData ()
		{

			var fontColorModel = new FormEditTextColorModel ();
			fontColorModel.FontColor = Color.ParseColor(this.SalesAppApplication.State.ProductCatalogueCategoryTableFontColor);
			fontColorModel.BackgroundColor = Color.ParseColor(this.SalesAppApplication.State.ProductCatalogueProductTableBackgroundColor);

			var infoSections = new List<InfoSection> ();

			var infoSection1 = new InfoSection ();
			infoSection1.Name = "Contact details";

			infoSection1.Fields = new List<InfoField> ();

			var dic = new Dictionary<string, string> ();
			dic.Add ("example1", "value1");
			dic.Add ("example2", "value2");
			dic.Add ("example3", "value3");

			infoSection1.Fields.Add (new InfoField () {Kind = "email", Values = dic, Label ="Email" });
			infoSection1.Fields.Add (new InfoField () { Kind = "name", Values = dic, Label =  "Label" });
			infoSection1.Fields.Add (new InfoField () {Kind = "radio", Values = dic, Label =  "Language Label" });

			var infoOptions = new List<string> ();
			infoOptions.Add ("options example");
			infoOptions.Add ("options example");
			infoOptions.Add ("options example");
			var consentOption = new List<string> ();
			consentOption.Add ("options example option example option example");


			var infoSection5 = new InfoSection ();
			infoSection5.Name = "Extra information";
			infoSection5.Fields = new List<InfoField> ();

			infoSection5.Fields.Add (new InfoField () {Kind = "multi", Values = dic, Options = infoOptions, Label = "Label label" });
			infoSection5.Fields.Add (new InfoField () {Kind = "consent", Values = dic, Options = consentOption });
			infoSection5.Fields.Add (new InfoField () {Kind = "consent", Values = dic, Options = consentOption });
			infoSection5.Fields.Add (new InfoField () {Kind = "text", Values = dic,  Label = "Commment" });
			infoSection5.Fields.Add (new InfoField () {Kind = "consent", Values = dic, Options = consentOption });
			infoSection5.Fields.Add (new InfoField () {Kind = "consent", Values = dic, Options = consentOption });
			infoSection5.Fields.Add (new InfoField () {Kind = "consent", Values = dic, Options = consentOption });
			infoSection5.Fields.Add (new InfoField () {Kind = "text", Values = dic, Label = "Commment" });

			infoSections.Add (infoSection1);
			infoSections.Add (infoSection5);

			FormSectionList.SetSections (infoSections, new DocumentRequest(), fontColorModel, this.SalesAppApplication.IsTablet);
		}
			

		void InitializeInfoModule()
		{
			// As in InitializeForm, a missing active topic or ProductCatalogueInfo view leaves the
			// form without a side module, and the scan area stays hidden as the layout has it.
			if (SalesAppApplication.UserData.ActiveTopic == null)
				return;
			SalesApp.View mainCatalog = SalesAppApplication.UserData.ActiveTopic.RootView;
			var formView = mainCatalog.Children().Where (v => v.Kind == "ProductCatalogueInfo").FirstOrDefault ();
			if (formView == null)
				return;
			var infoViewConfig = formView.Config<InfoViewConfig> ();
			// The match is exact and case-sensitive. pdf417 and Aztec offer scanning only;
			// badgeEntry offers typed entry and photo; qrcode offers all three. A null or unknown
			// value, such as "aztec", falls to default and hides the scan area.
			switch (infoViewConfig.SideModule) {
			case "pdf417":
				infoModule = InfoModule.Create ("pdf417", Activity, infoViewConfig);
				QrEntryInfoModule ();
				break;
			case "badgeEntry":
				infoModule = InfoModule.Create ("badgeEntry", Activity, infoViewConfig);
				BadgeEntryInfoModule ();
				break;
			case "qrcode":
				infoModule = InfoModule.Create ("qrcode", Activity, infoViewConfig);
				QrEntryInfoModule ();
				BadgeEntryInfoModule ();
				break;
			case "Aztec":
				infoModule = InfoModule.Create ("Aztec", Activity, infoViewConfig);
				QrEntryInfoModule ();
				break;
			default:
				BarcodeLayoutWithtitle.Visibility = ViewStates.Gone;
				break;
			}
		}

		/// <summary>
		/// Starts only if the device reports a camera feature; otherwise a short toast is shown and
		/// nothing is scanned.
		/// </summary>
		async void ScanZxing(){
			PackageManager packageManager = Activity.PackageManager;
			if(!packageManager.HasSystemFeature(PackageManager.FeatureCamera)){
				Toast.MakeText (Activity, Resources.GetString(SalesApp.Droid.Resource.String.noCameraSupported), ToastLength.Short).Show ();
				return;
			}

			var scanner = new MobileBarcodeScanner(Activity);
			// The scan passes these options, which limit recognition to AZTEC, PDF417 and QR
			// codes.
			var options = new MobileBarcodeScanningOptions
			{
				PossibleFormats = new List<ZXing.BarcodeFormat>
				{
					ZXing.BarcodeFormat.AZTEC,
					ZXing.BarcodeFormat.PDF_417,
					ZXing.BarcodeFormat.QR_CODE,
				}
			};
			var defaultOptions = MobileBarcodeScanningOptions.Default;
			defaultOptions.PossibleFormats = new List<ZXing.BarcodeFormat>
			{
				ZXing.BarcodeFormat.AZTEC,
				ZXing.BarcodeFormat.PDF_417,
				ZXing.BarcodeFormat.QR_CODE,
			};
			defaultOptions.AutoRotate = true;


			// Uses the scanner library's built-in overlay instead of a custom view.
			scanner.UseCustomOverlay = false;
			ZXing.Result result = await scanner.Scan(options);

			// A null result means no code was read, and the form is left as it was.
			if(result!=null){
				// infoModule is set here because the scan tile's click handler is attached only in
				// switch cases that first assign it.
				infoModule.ParseCode(result.Text);

				// The scan tile is detached after one successful read. The section views are then
				// cleared and rebuilt, so the fields show the request as it stands after
				// ParseCode.
				BarcodeLayout.Click -= OnBarcodeLayoutClick;
				FormSectionList.RemoveAllViews ();
				InitializeForm ();
			}
		}


		void QrEntryInfoModule(){
			// Nothing happens unless the main view config's CaptureInfo is true; in that case the
			// tile keeps the visibility the layout gives it.
			var scanCaptureInfo = SalesAppApplication.UserData.ActiveTopic.RootView.Config<MainViewConfig> ().CaptureInfo;
			if (scanCaptureInfo) {
				PackageManager packageManager = Activity.PackageManager;
				if(packageManager.HasSystemFeature(PackageManager.FeatureCamera)){
					BarcodeLayoutWithtitle.Visibility = ViewStates.Visible;
					// The title is the request's "barcode_source" value in upper case, or empty
					// when that value is null.
					BarcodeTitle.Text = (SalesAppApplication.AppData.ActiveUserData.DocumentRequest.GetString("barcode_source") ?? "").ToUpper();
					BarcodeLayout.Click += OnBarcodeLayoutClick;
				} else {
					BarcodeLayoutWithtitle.Visibility = ViewStates.Gone;
				}
			}
		}

		void BadgeEntryInfoModule(){
			PackageManager packageManager = Activity.PackageManager;
			// The photo tile appears only on devices with a camera, but manual barcode entry is
			// always offered.
			if(packageManager.HasSystemFeature(PackageManager.FeatureCamera)){
				MakePhotoLayout.Visibility = ViewStates.Visible;
				MakePhotoLayout.Click += OnMakePhotoClick;
			} 

			EnterBarcodeLayout.Visibility = ViewStates.Visible;
			EnterBarcodeLayout.Click += OnEnterBarcodeLayoutClick;

		}




		//Event
		void OnEnterBarcodeLayoutClick (object sender, EventArgs e)
		{
			Color selectionFontColor = Color.ParseColor (this.SalesAppApplication.State.ProductCatalogueCategoryTableSelectionFontColor);
			Color blueButtonFontColor = Color.ParseColor (this.SalesAppApplication.State.BlueButtonFontColor);

			// A new dialog is built only when none exists or the last one is closed, so double
			// taps open one dialog.
			if (enterBarcodeDialog == null || !enterBarcodeDialog.IsShowing) {
				enterBarcodeDialog = new InputBarcodeDialog (Activity, selectionFontColor, blueButtonFontColor);
				enterBarcodeDialog.OnEnterBarcodeNumber += OnEnterBarcodeNumber;
				enterBarcodeDialog.DismissEvent += OnEnterBarcodeNumberDimiss;
				enterBarcodeDialog.Show ();
			}
		}


		/// <summary>
		/// Unsubscribes the number handler when the dialog closes, so a later dialog instance is
		/// the only source of entries.
		/// </summary>
		void OnEnterBarcodeNumberDimiss (object sender, EventArgs e)
		{	
			enterBarcodeDialog.OnEnterBarcodeNumber -= OnEnterBarcodeNumber;
		}

		/// <summary>
		/// items[0] is the barcode and items[1] the last initial. Each is stored only when not null
		/// or empty, while the label shows items[0] as typed and Save runs in every case.
		/// </summary>
		void OnEnterBarcodeNumber (object sender, String[] items)
		{
			InputBarcodeTextView.Text = items [0];

			if(!String.IsNullOrEmpty(items[0])){
				SalesAppApplication.UserData.DocumentRequest.Set("barcode" , items [0],true) ;
			}
			if(!String.IsNullOrEmpty(items[1])){
				SalesAppApplication.UserData.DocumentRequest.Set("lastinitial" , items [1],true) ;
			}
			SalesAppApplication.UserData.DocumentRequest.Save ();
		}

		void OnMakePhotoClick (object sender, EventArgs e)
		{	

			if (selectInputImageDialog == null || !selectInputImageDialog.IsShowing) {
				selectInputImageDialog = new SelectInputImageDialog (Activity);
				selectInputImageDialog.OnUseExistingPhoto += OnUseExistingPhoto;
				selectInputImageDialog.OnTakANewPhoto += OnTakANewPhoto;
				selectInputImageDialog.DismissEvent += SelectInputImageDialogDimiss;
				selectInputImageDialog.Show ();
			}
		}

		void SelectInputImageDialogDimiss (object sender, EventArgs e)
		{	
			selectInputImageDialog.OnUseExistingPhoto -= OnUseExistingPhoto;
			selectInputImageDialog.OnTakANewPhoto -= OnTakANewPhoto;
		}
			

		void OnTakANewPhoto (object sender, int e)
		{
			// Asks the camera app to write a full-size image to badgePicFile; the result returns
			// with request code 0.
			var intent = new Intent (MediaStore.ActionImageCapture);
			Java.IO.File storageDirectory = new Java.IO.File (Android.OS.Environment.GetExternalStoragePublicDirectory (Android.OS.Environment.DirectoryPictures), Resources.GetString (SalesApp.Droid.Resource.String.app_name));
			if (!storageDirectory.Exists()) {
				storageDirectory.Mkdirs();
			}
			// The file goes in a folder named after the app under public Pictures, named
			// yyyyMMdd_HHmmss_<app name>.jpg from the local time.
			badgePicFile = new Java.IO.File ( storageDirectory, string.Format("{0:yyyyMMdd_HHmmss}_{1}.jpg", DateTime.Now, Resources.GetString(SalesApp.Droid.Resource.String.app_name)) );
			intent.PutExtra (MediaStore.ExtraOutput, Android.Net.Uri.FromFile (badgePicFile));
			StartActivityForResult (intent, 0);
		}

		void OnUseExistingPhoto (object sender, int e)
		{
			// Lets the user pick any image through a chooser; the result returns with request code
			// 1.
			var intent = new Intent ();
			intent.SetType ("image/*");
			intent.SetAction (Intent.ActionGetContent);
			StartActivityForResult (
				Intent.CreateChooser (intent, "Select Picture"), 1);

		}

		public override void OnActivityResult (int requestCode, int resultCode, Intent data)
		{
			base.OnActivityResult (requestCode, resultCode, data);


			// Cancelled or failed results are ignored, and no busy dialog is shown for them.
			if (resultCode == (int)Android.App.Result.Ok) {
				ShowBusyDialog ();
				// Only request code 1 counts as gallery; 0 and any other code are treated as a
				// camera shot read from badgePicFile.
				bool fromCamera = requestCode != 1;
				string picturePath = fromCamera ? (badgePicFile != null ? badgePicFile.Path : null) : (data != null && data.Data != null ? GetPath (data.Data) : null);
				// Decoding and compressing run on a background task. The continuation runs after
				// the task ends, even after an early return for a missing path or an undecodable
				// image, so the busy dialog is always hidden.
				Task.Factory.StartNew (() => {
					if (string.IsNullOrEmpty (picturePath)) {
						return;
					}
					var bmp = BitmapFactory.DecodeFile (picturePath);
					if (bmp == null) {
						return;
					}
					MemoryStream stream = new MemoryStream ();
					// The image is re-encoded as JPEG at quality 80 and replaces the request's
					// Badge bytes before saving.
					bmp.Compress (Bitmap.CompressFormat.Jpeg, 80, stream);
					byte[] compressedData = stream.ToArray ();
					SalesAppApplication.UserData.DocumentRequest.Badge = compressedData;
					SalesAppApplication.UserData.DocumentRequest.Save ();
					// Only the camera's own file is deleted once stored; a gallery image is left
					// in place.
					if (fromCamera && System.IO.File.Exists (picturePath)) {
						System.IO.File.Delete (picturePath);
					}
				}).ContinueWith(task => {
					HideBusyDialog ();
				});
			}
		}
		/// <summary>
		/// Resolves a content URI to a file path through the media Data column. Returns an empty
		/// string when nothing matches or the provider has no such column, and OnActivityResult
		/// then skips that path. The cursor is closed on both paths.
		/// </summary>
		public string GetPath (Android.Net.Uri contentUri)
		{
			string[] projection = { MediaStore.MediaColumns.Data };
			ContentResolver cr = Activity.ContentResolver;
			ICursor cursor = cr.Query (contentUri, projection, null, null, null);
			// Only the first row is read.
			if (cursor != null && cursor.Count > 0) {
				cursor.MoveToFirst ();
				int dataIndex = cursor.GetColumnIndex (MediaStore.MediaColumns.Data);
				// A column index below zero means the provider has no Data column. GetString may
				// also return null, and OnActivityResult's IsNullOrEmpty check covers both cases.
				string path = dataIndex < 0 ? string.Empty : cursor.GetString (dataIndex);
				cursor.Close ();
				return path;
			} else {
				if (cursor != null)
					cursor.Close ();
				return string.Empty;
			}
		}

	}
}
