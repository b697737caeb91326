/*
 * Shows one topic as a segment view labelled with the topic's name, which can also become a
 * trailing add entry or be marked for removal. The color-model constructor runs Initialize, which
 * centers the label, applies the colors and prebuilds a red-bordered rectangle; SetToRemove later
 * swaps that rectangle in as the background.
 */
using System;

using Android.Content;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;

namespace SalesApp.Droid.Widgets
{
	public class TopicSegment : BaseSegment
	{
		private Topic topic;
		private GradientDrawable toRemoveBackgroundDrawable;

		public TopicSegment(Context context, TopicSegmentColorModel colorModel) : base(context)
		{
			// Only this constructor builds the removal drawable.
			this.Initialize(colorModel);
		}

        public TopicSegment(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public TopicSegment(Context context, IAttributeSet attrs, int defstyle) : base(context, attrs, defstyle) { }

        public TopicSegment(IntPtr javaReference, Android.Runtime.JniHandleOwnership handle) : base(javaReference, handle) { }

        public Topic Topic {
			get { return topic; }
			set {
				topic = value;
				// The value must not be null, since its Name is read at once.
				nameTextView.Text = topic.Name;
			}
		}

		public void SetLast()
		{
			plusLayout.Visibility = ViewStates.Visible;
			// Setting Topic afterwards would overwrite this add label.
			nameTextView.Text = Context.Resources.GetString(Resource.String.employee_add);
		}

		public void SetToRemove()
		{
		    SetBackgroundDrawable(toRemoveBackgroundDrawable);
            // Forces a redraw so the new border appears.
            Invalidate();
		}

		private void Initialize(TopicSegmentColorModel colorModel)
		{
            nameTextView.Gravity = GravityFlags.CenterHorizontal;
            SetColor(colorModel);

            toRemoveBackgroundDrawable = new GradientDrawable();
			toRemoveBackgroundDrawable.SetShape(ShapeType.Rectangle);
			toRemoveBackgroundDrawable.SetColor(colorModel.BackgroundColor);
            // The border width comes from a dimension resource, truncated to whole pixels.
            toRemoveBackgroundDrawable.SetStroke((int)Context.Resources.GetDimension(Resource.Dimension.selected_border_size), Context.Resources.GetColor(Resource.Color.accent_red));
		}
	}
}
