using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Widget;
using SalesApp.Droid.Widgets.Interfaces;

namespace SalesApp.Droid.Widgets
{
    /// <summary>
    /// One media tile: title, thumbnail and a selection toggle. Tapping the toggle raises
    /// SetSelect or SetUnSelect with the position kept in Tag.
    /// </summary>
    public class MediaThumb : LinearLayout, IBackgroundColorable
    {
        private TypefaceTextView title;
        private ImageView image;
        private CircleToggleButton toggleButton;

        public event EventHandler<int> SetSelect = delegate { };
        public event EventHandler<int> SetUnSelect = delegate { };

        public MediaThumb(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Orientation = Orientation.Vertical;
            LayoutInflater.From(Context).Inflate(Resource.Layout.view_media_thumb, this);
            title = FindViewById<TypefaceTextView>(Resource.Id.MediaThumbTitle);
            image = FindViewById<ImageView>(Resource.Id.MediaThumbContent);
            toggleButton = FindViewById<CircleToggleButton>(Resource.Id.MediaThumbToggleButton);
            // Runs after the toggle's own handler, so IsChecked is already the new state.
            toggleButton.Click += OnToggleClick;
        }

        /// <summary>
        /// Tints the toggle's selected state.
        /// </summary>
        public void SetBackgroundColor(Color color)
        {
            toggleButton.SetBackgroundColor(color);
        }

        public void SetTittle(string text)
        {
            title.Text = text;
        }

        /// <summary>
        /// Items that may not be shared have no toggle.
        /// </summary>
        public void SetShare(bool share)
        {
            toggleButton.Visibility = share ? ViewStates.Visible : ViewStates.Gone;
        }

        public void SetSelected()
        {
            toggleButton.SetSelected();
        }

        public void SetDeselected()
        {
            toggleButton.SetDeselected();
        }

        public void SetImage(Drawable drawable)
        {
            image.SetImageDrawable(drawable);
        }

        /// <summary>
        /// Shows or hides the thumbnail; it stays invisible until its image has loaded.
        /// </summary>
        public void SetVisibility(ViewStates visibility)
        {
            image.Visibility = visibility;
        }

        private void OnToggleClick(object sender, EventArgs e)
        {
            int position = ((Java.Lang.Integer)Tag).IntValue();
            if (toggleButton.IsChecked)
            {
                SetSelect(this, position);
            }
            else
            {
                SetUnSelect(this, position);
            }
        }
    }
}
