/*
 * Tests the keep-in-touch form on phone and tablet layouts: fields built from the topic's
 * lead-form config, barcode and manual badge entry, camera and gallery photos, cancel, close
 * session and pause-resume. SignedIn optionally rewrites the seed's side module before the first
 * sync, and OpenForm reaches the form by the route each layout offers. Entered values are read
 * back from the current DocumentRequest, and submitted ones from the files the server writes under
 * received. Image builds the barcode pictures that the scan, camera and gallery commands feed in.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Newtonsoft.Json.Linq;
using SalesApp.Droid;
using SalesApp.Modules.ProductCatalogue;
using SalesApp.Tests.AppJobs;
using SkiaSharp;
using Xunit;
using ZXing;

namespace SalesApp.Tests.KeepInTouch
{
	/// <summary>
	/// The keep-in-touch form (FormFragment on the phone's home screen, FormActivity on a tablet), built from the
	/// topic's ProductCatalogueInfo config, its side modules, and the submitted request, against the server's stand-in.
	/// </summary>
	public class LeadFormTests
	{
		/// <summary>
		/// Three parts joined by slashes; the scan tests expect them to fill the e-mail, name and
		/// company fields.
		/// </summary>
		const string Badge = "jan@example.net/Jan Peters/Acme Pumps";

		/// <summary>
		/// Returns a session already on the home screen; the caller owns it and must dispose it.
		/// </summary>
		static AppSession SignedIn(bool tablet, string sideModule = null, string sideModuleConfig = null)
		{
			var s = new AppSession(tablet);
			if (sideModule != null)
			{
				// The seed's lead form gets another side module before the app's first sync.
				s.Server.Stop();
				var file = Path.Combine(s.Server.DataFolder, "seed.json");
				var seed = JObject.Parse(File.ReadAllText(file));
				var config = seed["views"].First(v => (string)v["id"] == "v-pumps-info")["config"];
				config["side_module"] = sideModule;
				config["side_module_config"] = JObject.Parse(sideModuleConfig);
				File.WriteAllText(file, seed.ToString());
				s.Server.Start(s.Server.BaseUrl, s.Server.DataFolder);
			}
			s.Discover("anna@example.com");
			AppSession.AssertHome(s.Password("secret"));
			return s;
		}

		static string OpenForm(AppSession s)
		{
			// A tablet opens the form from the top bar, a phone through the flyout.
			return s.Tablet ? s.Run("tap topBar_keepInTouch_button", "wait") : s.Run("tap btn_Flyout", "tap flyout_layout_keep_in_touch_button", "wait");
		}

		/// <summary>
		/// Read anew each time, since a submitted request is replaced by a fresh one.
		/// </summary>
		static DocumentRequest Request => SalesAppApplication.UserData.DocumentRequest;

		/// <summary>A PNG of the text as a barcode, or a blank frame for null.</summary>
		static string Image(string text, BarcodeFormat format = BarcodeFormat.QR_CODE)
		{
			// A random file name in HOME gives each call its own file.
			var path = Path.Combine(Environment.GetEnvironmentVariable("HOME"), Guid.NewGuid().ToString("N") + ".png");
			var bitmap = new SKBitmap(new SKImageInfo(160, 160, SKColorType.Bgra8888));
			bitmap.Erase(SKColors.White);
			if (text != null)
			{
				// A 2-module margin around a 160 by 160 code.
				var writer = new BarcodeWriterPixelData { Format = format, Options = new ZXing.Common.EncodingOptions { Width = 160, Height = 160, Margin = 2 } };
				var pixels = writer.Write(text);
				// Bgra8888 lets the writer's four-bytes-per-pixel data be copied into the bitmap
				// unchanged.
				bitmap = new SKBitmap(new SKImageInfo(pixels.Width, pixels.Height, SKColorType.Bgra8888));
				Marshal.Copy(pixels.Pixels, 0, bitmap.GetPixels(), pixels.Pixels.Length);
			}
			using (bitmap)
			using (var stream = File.Create(path))
				bitmap.Encode(stream, SKEncodedImageFormat.Png, 100);
			return path;
		}

		static void AssertJpegOf(string png, byte[] stored)
		{
			// Re-encodes the source at JPEG quality 80 and requires the stored bytes to match
			// exactly, so any other encoding fails.
			using var source = SKBitmap.Decode(png);
			using var expected = source.Encode(SKEncodedImageFormat.Jpeg, 80);
			Assert.Equal(expected.ToArray(), stored);
		}

		[Fact]
		public void FormShowsEveryFieldOfTheConfigAndKeepsWhatTheUserEntersOnAPhone()
		{
			using (var s = SignedIn(tablet: false))
			{
				var screen = OpenForm(s);
				foreach (var shown in new[] { "#Title \"Contact details\"", "FormSingleEditText hint=\"E-mail\"", "FormSingleEditText hint=\"Name\"",
					"FormSingleEditText hint=\"Company\"", "FormComboBox", "#CRTypefaceSpinnerText hint=\"Role\"", "TypefaceTextView \"Company size\"",
					"\"11-100\"\n", "#Title \"Extra information\"", "#Title \"Interested in\"", "TypefaceCheckBox \"Service\"",
					"OtherEditText hint=\"Please specify\"", "FormSingleEditText hint=\"Comment\"", "FormCheckBox \"I agree to be contacted.\"" })
					Assert.Contains(shown, screen);
				Assert.Contains("#barcode_layout_with_title\n", screen);
				Assert.Contains("#barcode_title \"TRADE FAIR\"", screen);

				// Every field is filled or tapped so each kind of value can be checked in the
				// request.
				screen = s.Run("type E-mail jan@example.net", "type Comment Wants a quote", "tap Role", "tap Engineer", "tap 11-100", "tap Pumps",
					"tap I agree to be contacted.");
				Assert.Contains("#CRTypefaceSpinnerText \"Engineer\"", screen);
				Assert.Contains("\"11-100\" [checked]", screen);
				Assert.Equal("jan@example.net", Request.GetString("email"));
				Assert.Equal("Wants a quote", Request.GetString("comment"));
				Assert.Equal("Engineer", Request.GetString("role"));
				// The option labelled "11-100" is stored as its value "m".
				Assert.Equal("m", Request.GetString("size"));
				Assert.Equal(new[] { "Pumps" }, Request.GetList<string>("interest"));
				Assert.True(Request.GetBool("consent"));
			}
		}

		[Fact]
		public void ScanningAQrBadgeFillsTheFieldsItMapsAndAFrameWithoutACodeChangesNothing()
		{
			using (var s = SignedIn(tablet: false))
			{
				OpenForm(s);
				// A frame without a code leaves the fields empty and sets no complete_scan.
				var screen = s.Run("scan " + Image(null), "tap barcodeLayoutTablet", "wait");
				Assert.Contains("FormSingleEditText hint=\"E-mail\"", screen);
				Assert.Null(Request.GetString("complete_scan"));

				screen = s.Run("scan " + Image(Badge), "tap barcodeLayoutTablet", "wait");
				Assert.Contains("FormSingleEditText \"jan@example.net\"", screen);
				Assert.Contains("FormSingleEditText \"Jan Peters\"", screen);
				Assert.Contains("FormSingleEditText \"Acme Pumps\"", screen);
				Assert.Contains("FormCheckBox \"I agree to be contacted.\" [checked]", screen);
				// Filling the fields must not add a second contact section.
				Assert.Equal(1, screen.Split("#Title \"Contact details\"").Length - 1);
				Assert.Equal(Badge, Request.GetString("complete_scan"));
				// The source is stored as "Trade fair" while the title shows it in upper case.
				Assert.Equal("Trade fair", Request.GetString("barcode_source"));
			}
		}

		[Fact]
		public void ScanningAPdf417BadgeFillsTheFieldsOnATablet()
		{
			// Split at "|", the code gives B-77, Jan, the e-mail and Peters at indices 0 to 3.
			// Indices 1 and 3 both map to name, which becomes "Jan, Peters", and index 0 is
			// dropped.
			using (var s = SignedIn(tablet: true, "pdf417", "{\"label\":\"Scan badge\",\"separator\":\"|\",\"mapping\":{\"1\":\"name\",\"2\":\"email\",\"3\":\"name\"}}"))
			{
				OpenForm(s);
				var screen = s.Run("scan " + Image("B-77|Jan|jan@example.net|Peters", BarcodeFormat.PDF_417), "tap barcodeLayoutTablet", "wait");
				Assert.Contains("FormSingleEditText \"jan@example.net\"", screen);
				Assert.Contains("FormSingleEditText \"Jan, Peters\"", screen);
				// Manual entry is hidden once a PDF417 module is in use.
				Assert.Contains("#enterBarcodeLayoutTablet (gone)", screen);
				Assert.Equal("1", Request.GetString("consent"));
			}
		}

		[Fact]
		public void ABadgeNumberAndLastInitialEnteredByHandAreStored()
		{
			// A badgeEntry module hides the scan area and offers manual entry instead.
			using (var s = SignedIn(tablet: false, "badgeEntry", "{\"label\":\"Badge\"}"))
			{
				var screen = OpenForm(s);
				Assert.Contains("#barcode_layout_with_title (gone)", screen);
				screen = s.Run("tap enterBarcodeLayoutTablet", "type scanPopUpBarcodeInEdtBarcode 12345", "type scanPopUpBarcodeInEdtText P",
					"tap scanPopUpBarcodeBtnEnter");
				Assert.DoesNotContain("Dialog InputBarcodeDialog", screen);
				Assert.Contains("#inputBarcodeTextViewTablet \"12345\"", screen);
				// The number and last initial go to separate keys of the request.
				Assert.Equal("12345", Request.GetString("barcode"));
				Assert.Equal("P", Request.GetString("lastinitial"));
			}
		}

		[Fact]
		public void APhotoFromTheCameraIsStoredAsTheBadgeInJpeg()
		{
			using (var s = SignedIn(tablet: false))
			{
				OpenForm(s);
				var photo = Image(Badge);
				var screen = s.Run("camera " + photo, "tap photoLayoutTablet", "tap Take a new photo", "wait");
				Assert.Contains("#orderformContent", screen);
				// The badge is the photo re-encoded as JPEG, not the original PNG.
				AssertJpegOf(photo, Request.Badge.ToArray());
				// The camera's own copy is deleted once stored.
				var pictures = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryPictures).Path;
				Assert.Empty(Directory.GetFiles(pictures, "*.jpg", SearchOption.AllDirectories));
			}
		}

		[Fact]
		public void CloseSessionSendsTheLeadWithItsDocumentsAndBadgeAndTheNextLeadStartsEmpty()
		{
			using (var s = SignedIn(tablet: true))
			{
				// Documents are selected on the product page first, so the lead carries them.
				s.Run("child categoryListView 0 0", "wait", "tap select_all_button", "wait");
				var documents = Request.SelectedDocuments.ToList();
				Assert.NotEmpty(documents);
				OpenForm(s);
				var photo = Image(Badge);
				// Entering an e-mail and choosing a gallery photo as the badge, ahead of closing
				// the session.
				s.Run("type E-mail jan@example.net", "gallery " + photo, "tap photoLayoutTablet", "tap Use an existing photo", "wait");
				var screen = s.Run("tap closeSessionButton", "wait");
				Assert.StartsWith("Activity HomeActivity", screen);

				var received = Path.Combine(s.Server.DataFolder, "received");
				// Exactly one update file may exist; Single throws otherwise.
				var update = JObject.Parse(File.ReadAllText(Assert.Single(Directory.GetFiles(Path.Combine(received, "updates")))));
				Assert.Equal("DocumentRequest", (string)update["kind"]);
				Assert.Equal("t-pumps", (string)update["topic"]);
				Assert.Equal(documents, update["meta"]["meta"]["documents"].Select(d => (string)d));
				Assert.Equal("jan@example.net", (string)update["meta"]["meta"]["email"]);
				AssertJpegOf(photo, File.ReadAllBytes(Path.Combine(received, "attachments", update["id"] + "-badge")));
				// Unlike the camera's copy, the chosen gallery file is kept.
				Assert.True(File.Exists(photo));

				// The next request starts with no documents, no badge and an empty e-mail field.
				Assert.Empty(Request.SelectedDocuments);
				Assert.Null(Request.Badge);
				Assert.Contains("FormSingleEditText hint=\"E-mail\"", OpenForm(s));
			}
		}

		[Fact]
		public void CancelLeavesTheFormWithoutSubmitting()
		{
			using (var s = SignedIn(tablet: false))
			{
				OpenForm(s);
				var screen = s.Run("type Name Jan Peters", "tap cancelOrderButtonPhone", "wait");
				Assert.DoesNotContain("#orderformContent", screen);
				// Cancel sends nothing, yet the typed name stays in the request.
				Assert.False(Directory.Exists(Path.Combine(s.Server.DataFolder, "received", "updates")));
				Assert.Equal("Jan Peters", Request.GetString("name"));
			}
		}

		[Fact]
		public void TheEmailFieldTakesEmailTextOnAPhone()
		{
			using (var s = SignedIn(tablet: false))
			{
				OpenForm(s);
				// Yields the view and then all its descendants, depth first.
				System.Collections.Generic.IEnumerable<Android.Views.View> Tree(Android.Views.View v) =>
					new[] { v }.Concat(v is Android.Views.ViewGroup g ? Enumerable.Range(0, g.ChildCount).SelectMany(i => Tree(g.GetChildAt(i))) : Enumerable.Empty<Android.Views.View>());
				var fields = Tree(s.Engine.TopActivity.FindViewById(Resource.Id.orderformContent)).OfType<SalesApp.Droid.Widgets.FormSingleEditText>().ToList();
				var email = Assert.Single(fields, f => f.Field.Id == "email");
				// The e-mail field adds the e-mail variation to plain text input; the name field
				// is plain text only.
				Assert.Equal(Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationEmailAddress, email.InputType);
				Assert.Equal(Android.Text.InputTypes.ClassText, Assert.Single(fields, f => f.Field.Id == "name").InputType);
			}
		}

		[Fact]
		public void CancelAndCloseSessionStayUsableAfterTheFormIsPausedAndResumed()
		{
			// Paused, not stopped, then resumed, as when a permission screen covers the form for a moment.
			using (var s = SignedIn(tablet: false))
			{
				OpenForm(s);
				// A pause and resume must leave both buttons present and working.
				s.PauseAndResume();
				var screen = s.Run();
				Assert.Contains("#cancelOrderButtonPhone \"Cancel\"\n", screen);
				Assert.Contains("#closeSessionButtonPhone \"Close session\"\n", screen);
				screen = s.Run("type E-mail jan@example.net", "tap closeSessionButtonPhone", "wait");
				Assert.DoesNotContain("#orderformContent", screen);
				var update = JObject.Parse(File.ReadAllText(Assert.Single(Directory.GetFiles(Path.Combine(s.Server.DataFolder, "received", "updates")))));
				Assert.Equal("jan@example.net", (string)update["meta"]["meta"]["email"]);
			}
		}

		[Fact]
		public void AnAztecBadgeIsScannedAndAQrModuleWithoutConfigStoresTheWholeCode()
		{
			// With no separator in the config, the code is still split at the slashes: index 0
			// goes to e-mail and index 1 to name.
			using (var s = SignedIn(tablet: false, "Aztec", "{\"label\":\"Scan badge\",\"mapping\":{\"0\":\"email\",\"1\":\"name\"}}"))
			{
				var screen = OpenForm(s);
				Assert.Contains("#barcode_layout_with_title\n", screen);
				screen = s.Run("scan " + Image(Badge, BarcodeFormat.AZTEC), "tap barcodeLayoutTablet", "wait");
				Assert.Contains("FormSingleEditText \"jan@example.net\"", screen);
				Assert.Contains("FormSingleEditText \"Jan Peters\"", screen);
				Assert.Equal(Badge, Request.GetString("complete_scan"));
			}
			using (var s = new AppSession(tablet: false))
			{
				// The QR side module comes without its config.
				s.Server.Stop();
				var file = Path.Combine(s.Server.DataFolder, "seed.json");
				var seed = JObject.Parse(File.ReadAllText(file));
				((JObject)seed["views"].First(v => (string)v["id"] == "v-pumps-info")["config"]).Remove("side_module_config");
				File.WriteAllText(file, seed.ToString());
				s.Server.Start(s.Server.BaseUrl, s.Server.DataFolder);
				s.Discover("anna@example.com");
				AppSession.AssertHome(s.Password("secret"));
				OpenForm(s);
				var screen = s.Run("scan " + Image(Badge), "tap barcodeLayoutTablet", "wait");
				// No field is filled, but the whole code and consent "1" are stored.
				Assert.Contains("FormSingleEditText hint=\"E-mail\"", screen);
				Assert.Equal(Badge, Request.GetString("complete_scan"));
				Assert.Equal("1", Request.GetString("consent"));
			}
		}

		[Fact]
		public void ATopicWithoutALeadFormOpensAnEmptyForm()
		{
			using (var s = new AppSession(tablet: false))
			{
				// The topic's catalogue has no ProductCatalogueInfo view.
				s.Server.Stop();
				var file = Path.Combine(s.Server.DataFolder, "seed.json");
				var seed = JObject.Parse(File.ReadAllText(file));
				// With no children the topic has no lead-form view, so the form opens without
				// fields and cancel still closes it.
				seed["views"].First(v => (string)v["id"] == "v-pumps")["children"] = new JArray();
				File.WriteAllText(file, seed.ToString());
				s.Server.Start(s.Server.BaseUrl, s.Server.DataFolder);
				s.Discover("anna@example.com");
				AppSession.AssertHome(s.Password("secret"));
				var screen = OpenForm(s);
				Assert.Contains("#orderformContent", screen);
				Assert.DoesNotContain("FormSingleEditText", screen);
				Assert.Contains("#barcode_layout_with_title (gone)", screen);
				Assert.DoesNotContain("#orderformContent", s.Run("tap cancelOrderButtonPhone", "wait"));
			}
		}
	}
}
