/*
 * Builds a reusable segment view by inflating the CustomSegment layout into itself at construction
 * and keeping its name, plus-sign and plus-background views in protected fields for subclasses.
 * SetColor tints those views and builds a pressed/normal background, and SetInactive reapplies
 * whichever background SetColor last built.
 */
using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace SalesApp.Droid.Widgets
{
	using View = Android.Views.View;
	/// <summary>
	/// Base class for segment types.
	/// </summary>
	public class BaseSegment : LinearLayout
	{
		protected View viewContainer;
		protected TypefaceTextView nameTextView;
		protected TypefaceTextView plusTextView;
		protected LinearLayout plusBackground;
		protected FrameLayout plusLayout;
		/// <summary>
		/// Assigned only in SetColor, so it stays unset until a subclass calls SetColor.
		/// </summary>
		protected StateListDrawable backgroundDrawable;

		public BaseSegment(Context context) : 
			base(context)
		{
			// Base constructors run before a subclass constructor body, so the protected view
			// fields are filled before a subclass such as UserSegment uses them.
			Initialize();
		}

		public BaseSegment(Context context, IAttributeSet attrs) : 
			base(context, attrs)
		{
			Initialize();
		}

		public BaseSegment(Context context, IAttributeSet attrs, int defstyle) :
			base(context, attrs, defstyle)
		{
			Initialize();
		}

		public BaseSegment(IntPtr javaReference, Android.Runtime.JniHandleOwnership handle) :
			base(javaReference, handle)
		{
			Initialize();
		}

		/// <summary>
		/// Sets this segment to inactive (default) state.
		/// </summary>
		public void SetInactive()
		{
			this.SetBackgroundDrawable(backgroundDrawable);
			this.Invalidate();
		}
			

		protected void SetColor(BaseSegmentColorModel colorModel)
		{
			nameTextView.SetFontColor(colorModel.NameColor);
			GradientDrawable backgroundShape = new GradientDrawable();
			backgroundShape.SetShape(ShapeType.Oval);
			backgroundShape.SetColor(colorModel.PlusBackgroundColor);
			plusBackground.SetBackgroundDrawable(backgroundShape);
			plusTextView.SetFontColor(colorModel.PlusColor);
			GradientDrawable stroke = new GradientDrawable();
			stroke.SetShape(ShapeType.Rectangle);
			stroke.SetColor(colorModel.BackgroundColor);
			// The border width is read from a dimension resource and truncated to whole pixels.
			stroke.SetStroke((int)Context.Resources.GetDimension(Resource.Dimension.sizeBorderNormal), colorModel.BorderColor);
			GradientDrawable normalgradientDrawable = new GradientDrawable();
			normalgradientDrawable.SetShape(ShapeType.Rectangle);
			normalgradientDrawable.SetColor(colorModel.BackgroundColor);
			backgroundDrawable = new StateListDrawable();
			// A StateListDrawable uses the first state that matches, and the empty set matches
			// every state, so the pressed entry must be added first or the border would never
			// show.
			backgroundDrawable.AddState(new int[]{Android.Resource.Attribute.StatePressed}, stroke);
			backgroundDrawable.AddState(new int[]{}, normalgradientDrawable);
			this.SetBackgroundDrawable(backgroundDrawable);
		}

		private void Initialize()
		{
			LayoutInflater inflater = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
			// With a non-null root, Inflate attaches the layout's children to this segment and
			// returns the root, so viewContainer is this segment.
			viewContainer = inflater.Inflate(Resource.Layout.CustomSegment, this);
			nameTextView = viewContainer.FindViewById<TypefaceTextView>(Resource.Id.Name);
			plusTextView = viewContainer.FindViewById<TypefaceTextView>(Resource.Id.Plus);
			plusBackground = viewContainer.FindViewById<LinearLayout>(Resource.Id.PlusBackground);
			plusLayout = viewContainer.FindViewById<FrameLayout>(Resource.Id.PlusLayout);
		}
	}
}
