/*
 * Shows one PDF file in a MuPDF reader view hosted by this layout, and raises the page adapter's
 * rendering start and finish callbacks as two public events. Construction fails unless
 * PDFInitializer has stored a library path. Disposal releases the adapter, then the view, then the
 * core, and then requests collection on both the Java and .NET sides.
 */
using System;

using Android.App;
using Android.Widget;
using Android.Util;
using Android.OS;

using Java.Util.Concurrent.Atomic;

using Galnolio.Pdfrenderer;

namespace Galnolio.PDFRenderer
{
	public delegate void RenderingDelegate();

	public class PDFPreview : RelativeLayout, IPDFRenderingListener
	{
		string _path;
		MuPDFCore _core;
		MuPDFReaderView _docView;
		MuPDFPageAdapter _adapter;
		WeakReference<Activity> _context;

		public event RenderingDelegate OnRenderingFinished;
		public event RenderingDelegate OnRenderingStarted;

		public PDFPreview(Activity context, string pdfPath) : base(context)
		{
			Initialize(pdfPath, context);
		}

		public PDFPreview(Activity context, IAttributeSet attrs, string pdfPath) : base(context, attrs)
		{
			Initialize(pdfPath, context);
		}

		public PDFPreview(Activity context, IAttributeSet attrs, int defStyle, string pdfPath) : base(context, attrs, defStyle)
		{
			Initialize(pdfPath, context);
		}

		private void Initialize(string pdfPath, Activity context)
		{			
			if (string.IsNullOrEmpty(PDFInitializer.LibraryPath))
			{
				throw new Exception("You should call PDFInitializer.Initialize(Context context) first or library initialization problem!");
			}
			_path = pdfPath;

			_context = new WeakReference<Activity>(context);

			Activity activity;
			_context.TryGetTarget(out activity);

			_core = new MuPDFCore(activity, _path, PDFInitializer.LibraryPath);

			_docView = new MuPDFReaderView(activity);
			// The adapter receives this preview as its rendering listener, so its callbacks arrive
			// at PdfPreviewRenderingStarted and PdfPreviewRenderingFinished.
			_adapter = new MuPDFPageAdapter(activity, _core, this);
			_docView.Adapter = _adapter;

			// Opens on the first page.
			_docView.DisplayedViewIndex = 0;
		
			AddView(_docView);
		}

		public void Clean()
		{
			if (_docView != null)
			{
				_docView.Clean();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (_adapter != null)
			{
				_adapter.Dispose();
				_adapter = null;
			}
			if (_docView != null)
			{
				_docView.Dispose();
				_docView = null;
			}
			if (_core != null)
			{
				// The core is released through OnDestroy and then set to null, so a second Dispose
				// skips it.
				_core.OnDestroy();

				_core = null;
			}

			RemoveAllViews();

			Java.Lang.JavaSystem.Gc();
			System.GC.Collect();
		}

		public void PdfPreviewRenderingFinished()
		{
			// With no subscribers the event is null, so the callback is ignored.
			if(OnRenderingFinished != null)
			{
				OnRenderingFinished();
			}
		}

		public void PdfPreviewRenderingStarted()
		{
			if(OnRenderingStarted != null)
			{
				OnRenderingStarted();
			}
		}
	}
}
