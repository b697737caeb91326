/*
 * When applied to a MuPDF page view, releases that page's bitmaps; any other view is left
 * unchanged.
 */
using Android.App;
using Android.Widget;

using Java.Lang.Ref;

using Galnolio.Pdfrenderer;

namespace Galnolio.PDFRenderer
{
	public class PDFRendererViewMapper : ViewMapper
	{
		#region Constructor

		public PDFRendererViewMapper() : base()
		{
			
		}

		#endregion

		public override void ApplyToView (Android.Views.View view)
		{
			var pageView = view as MuPDFPageView;

			if (pageView != null)
			{
				pageView.ReleaseBitmaps ();
			}
		}
	}
}
