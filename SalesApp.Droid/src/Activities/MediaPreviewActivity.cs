using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using BelroNex.DownloadRepository;
using Galnolio.PDFRenderer;

namespace SalesApp.Droid.Activities
{
	/// <summary>
	/// Shows SalesAppApplication.ThingToView, which is downloaded already: a PDF document in the
	/// PDF viewer, an image document as an image, a gallery as its images in order.
	/// </summary>
	[Activity]
	public class MediaPreviewActivity : BaseActivity
	{
		private PDFPreview pdfPreview;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.layout_media_preview_activity);
			if (SalesAppApplication.State.ProductCatalogueHeaderLogo != null && !string.IsNullOrEmpty(SalesAppApplication.State.ProductCatalogueHeaderLogo.Path))
			{
				FindViewById<ImageView>(Resource.Id.MediaPrieviewCopilotLogo).SetImageURI(Android.Net.Uri.Parse(SalesAppApplication.State.ProductCatalogueHeaderLogo.Path));
			}

			// A document is shown in the variant for the language the user reads in now.
			var document = SalesAppApplication.ThingToView as Document;
			List<string> urls;
			if (document != null)
			{
				document = document.LanguageVariant(SalesAppApplication.UserData.CurrentLanguage);
				urls = new List<string> { document.FileUrl };
			}
			else
			{
				urls = ((ImageGallery)SalesAppApplication.ThingToView).Images.Select(image => image.FileUrl).ToList();
			}

			Task.WhenAll(urls.Select(url => SalesAppApplication.AppData.Downloads.Get(url))).ContinueWith(task => RunOnUiThread(() =>
			{
				if (task.IsFaulted)
				{
					Finish();
					return;
				}
				var content = FindViewById<FrameLayout>(Resource.Id.MediaPreviewContent);
				if (document != null && document.Mime == "application/pdf")
				{
					pdfPreview = new PDFPreview(this, task.Result[0].Path);
					content.AddView(pdfPreview);
				}
				else if (document == null || document.Mime.StartsWith("image/"))
				{
					ShowImages(content, task.Result);
				}
				else
				{
					// Other files, such as videos, open in the app the system picks for their type.
					StartActivity(new Intent(Intent.ActionView).SetDataAndType(Android.Net.Uri.FromFile(new Java.IO.File(task.Result[0].Path)), document.Mime));
					Finish();
				}
			}));
		}

		private void ShowImages(FrameLayout content, Download[] files)
		{
			var scroll = new ScrollView(this);
			var list = new LinearLayout(this);
			list.Orientation = Orientation.Vertical;
			scroll.AddView(list);
			content.AddView(scroll);
			foreach (var file in files)
			{
				var image = (ImageView)LayoutInflater.Inflate(Resource.Layout.view_gallery_item, list, false);
				image.SetImageURI(Android.Net.Uri.Parse(file.Path));
				list.AddView(image);
			}
		}

		/// <summary>
		/// The PDF viewer holds native pages and the open document; both are released here.
		/// </summary>
		protected override void OnDestroy()
		{
			if (pdfPreview != null)
			{
				pdfPreview.Clean();
				pdfPreview.Dispose();
				pdfPreview = null;
			}
			base.OnDestroy();
		}
	}
}
