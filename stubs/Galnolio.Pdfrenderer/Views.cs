// Stand-in for the PDF renderer's views: MuPDFReaderView (the page flipper), MuPDFPageView (one page) and ViewMapper.
using System;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Galnolio.Pdfrenderer
{
    public class MuPDFReaderView : ViewGroup
    {
        BaseAdapter adapter;
        int displayed;

        public MuPDFReaderView(Context context) : base(context) { }

        public BaseAdapter Adapter
        {
            get => adapter;
            set
            {
                adapter = value;
                RemoveAllViews();
                RequestLayout();
            }
        }

        public int DisplayedViewIndex
        {
            get => displayed;
            set
            {
                if (adapter != null && value >= 0 && value < adapter.Count)
                    displayed = value;
                UpdateSelection();
            }
        }

        // Releases the rendered pages; the next layout renders them again.
        public void Clean()
        {
            for (int i = 0; i < ChildCount; i++)
                (GetChildAt(i) as MuPDFPageView)?.ReleaseBitmaps();
        }

        // Layout: one page view per page from the adapter; pages without a rendering are rendered again.
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
            if (adapter == null)
                return;
            // Each measure here gives every page of the adapter its own child view. MuPDF's reader
            // view keeps only the displayed page and its neighbours as children.
            for (int i = 0; i < adapter.Count; i++)
            {
                var old = GetChildAt(i) as MuPDFPageView;
                if (old != null && !old.Blank)
                    continue;
                var page = adapter.GetView(i, old, this);
                if (page != old)
                    AddView(page, i, new LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent));
            }
            UpdateSelection();
        }

        /// <summary>
        /// Children are never positioned in this stub, unlike MuPDF's reader view, which places the
        /// current page with the previous and next ones beside it.
        /// </summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b) { }

        protected override void Dispose(bool disposing) => adapter = null;

        void UpdateSelection()
        {
            for (int i = 0; i < ChildCount; i++)
                GetChildAt(i).Selected = i == displayed;
        }
    }

    public class MuPDFPageView : ViewGroup
    {
        readonly MuPDFCore core;
        readonly TextView page;

        public MuPDFPageView(Context context, MuPDFCore core) : base(context)
        {
            this.core = core;
            page = new TextView(context);
            AddView(page);
        }

        internal bool Blank => page.Text.Length == 0;

        // Renders the page: the stand-in draws its number.
        internal void SetPage(int index)
        {
            page.Text = "Page " + (index + 1) + " of " + core.CountPages();
        }

        public void ReleaseBitmaps() => page.Text = "";

        protected override void OnLayout(bool changed, int l, int t, int r, int b) { }
    }

    public class ViewMapper : Java.Lang.Object
    {
        public ViewMapper() { }

        public virtual void ApplyToView(View view) { }
    }
}
