using Android.Content;
using Android.Util;
using Android.Widget;
using SalesApp.Droid.Adapters.MediaThumbAdapter;

namespace SalesApp.Droid.Widgets
{
    /// <summary>
    /// Grid of media tiles. SelectAll and DeselectAll change the toggles of the shareable
    /// documents; the adapter updates the document request itself.
    /// </summary>
    public class MediaThumbList : GridView
    {
        public MediaThumbList(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public void SelectAll()
        {
            SetAll(true);
        }

        public void DeselectAll()
        {
            SetAll(false);
        }

        /// <summary>
        /// The wrapped items keep the state for tiles drawn later; the tiles on screen are changed
        /// directly.
        /// </summary>
        private void SetAll(bool selected)
        {
            var adapter = Adapter as MediaThumbAdapter;
            if (adapter == null)
            {
                return;
            }
            for (int position = 0; position < adapter.Count; position++)
            {
                var document = adapter[position].Thing as Document;
                if (document != null && !document.DisableShare)
                {
                    adapter[position].Selected = selected;
                }
            }
            for (int i = 0; i < ChildCount; i++)
            {
                var thumb = GetChildAt(i).FindViewById<MediaThumb>(Resource.Id.thumb);
                if (adapter[FirstVisiblePosition + i].Selected)
                {
                    thumb.SetSelected();
                }
                else
                {
                    thumb.SetDeselected();
                }
            }
        }
    }
}
