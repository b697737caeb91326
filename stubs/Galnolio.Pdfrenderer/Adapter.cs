// Stand-in for the PDF renderer's MuPDFPageAdapter and its rendering listener (IPDFRenderingListener).
using System;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Galnolio.Pdfrenderer
{
    public interface IPDFRenderingListener : IJavaObject
    {
        void PdfPreviewRenderingStarted();
        void PdfPreviewRenderingFinished();
    }

    public class MuPDFPageAdapter : BaseAdapter
    {
        readonly Context context;
        readonly MuPDFCore core;
        readonly IPDFRenderingListener listener;

        public MuPDFPageAdapter(Context context, MuPDFCore core, IPDFRenderingListener listener)
        {
            this.context = context;
            this.core = core;
            this.listener = listener;
        }

        public override int Count => core.CountPages();
        public override Java.Lang.Object GetItem(int position) => null;
        public override long GetItemId(int position) => 0;

        // Renders the page into a page view, telling the listener when rendering starts and finishes.
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var page = convertView as MuPDFPageView ?? new MuPDFPageView(context, core);
            listener?.PdfPreviewRenderingStarted();
            page.SetPage(position);
            listener?.PdfPreviewRenderingFinished();
            return page;
        }
    }
}
