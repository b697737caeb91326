/*
 * Shows an array of strings as rows of a list, each row's language text view holding the string at
 * its position. A row is inflated from the SpinnerItem layout only when the list hands over no
 * recycled view, and its text is set on every call, so a reused row shows the current position's
 * string and nothing of its previous one.
 */
using System;
using Android.Widget;
using Android.Content;
using Android.Views;
using SalesApp.Droid.Widgets;

namespace SalesApp.Droid.Adapters
{
    using View = Android.Views.View;
    public class SpinnerAdapter : BaseAdapter
    {
        Context context;
        string[] items;

        public SpinnerAdapter(Context context, string[] items)
        {
            this.context = context;
            this.items = items;
        }

        public override int Count
        {
            get
            {
                if (items != null)
                {
                    return items.Length;
                } else {
                    return -1;
                }
            }
        }

        /// <summary>
        /// No item object is exposed, so callers work from the position, which GetItemId returns
        /// unchanged as the row id.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            if (convertView == null)
            {
                LayoutInflater inflater =  LayoutInflater.From(context);
                convertView = inflater.Inflate(Resource.Layout.SpinnerItem, null);
            }

            string language = items[position];
            TypefaceTextView textView = convertView.FindViewById<TypefaceTextView>(Resource.Id.language);
            textView.Text = language;

            return convertView;
        }
    }
}
