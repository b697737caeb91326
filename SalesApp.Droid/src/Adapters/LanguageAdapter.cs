/*
 * Lists languages, each row a name and a tinted tick shown on the selected model. Rows are
 * recycled: the tick drawable and the click handler are attached once when a row is inflated, and
 * each bind rewrites the row's tag with its current position. A tap reads that tag, marks only
 * that model selected, redraws and raises ItemsSelected with the index.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using SalesApp.Droid.Widgets;

namespace SalesApp.Droid.Adapters
{
    using View = Android.Views.View;
    /// <summary>
    /// One row per language with a tick on the selected one. A tapped row becomes the selected
    /// one and its index is raised through ItemsSelected.
    /// </summary>
    public class LanguageAdapter : BaseAdapter<LanguageAdapterModel>
    {
        private readonly Context context;
        private readonly List<LanguageAdapterModel> languages;
        private readonly Color tickColor;

        public event EventHandler<int> ItemsSelected = delegate { };

        public LanguageAdapter(Context context, List<LanguageAdapterModel> languages, Color tickColor)
        {
            this.context = context;
            this.languages = languages;
            this.tickColor = tickColor;
        }

        public override int Count
        {
            get { return languages.Count; }
        }

        public override LanguageAdapterModel this[int position]
        {
            get { return languages[position]; }
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            if (convertView == null)
            {
                convertView = LayoutInflater.From(context).Inflate(Resource.Layout.view_language_listview_element, parent, false);
                // Mutate gives this row its own drawable state, so the colour filter does not tint
                // other uses of the same resource.
                var tick = context.Resources.GetDrawable(Resource.Drawable.tick_icon_black).Mutate();
                tick.SetColorFilter(tickColor, PorterDuff.Mode.Multiply);
                convertView.FindViewById<ImageView>(Resource.Id.TickImage).SetImageDrawable(tick);
                // Hooked only on inflation; a recycled row keeps its single handler, so one tap
                // raises one event.
                convertView.Click += OnRowClick;
            }
            // The row's tag follows the position it shows now.
            convertView.Tag = position;
            convertView.FindViewById<TypefaceTextView>(Resource.Id.TickText).Text = languages[position].LanguageName;
            convertView.FindViewById<ImageView>(Resource.Id.TickImage).Visibility = languages[position].Selected ? ViewStates.Visible : ViewStates.Invisible;
            return convertView;
        }

        private void OnRowClick(object sender, EventArgs e)
        {
            // The int tag comes back boxed as a Java Integer.
            int position = ((Java.Lang.Integer)((View)sender).Tag).IntValue();
            for (int i = 0; i < languages.Count; i++)
            {
                // Example: three languages, tap at position 2: the flags become false, false,
                // true, whichever was true before.
                languages[i].Selected = i == position;
            }
            NotifyDataSetChanged();
            ItemsSelected(this, position);
        }
    }
}
