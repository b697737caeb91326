/*
 * A round toggle view that inflates its own layout into itself and finds the circle container and
 * the check image. It swaps between a blue and a grey circle drawable, both looked up by name. A
 * tap flips the state and updates the view, while SetSelected and SetDeselected set the state from
 * code without raising anything.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Widget;
using Android.Views;
using SalesApp.Droid.Widgets.Interfaces;
using Android.Graphics.Drawables;
using Android.Graphics;

namespace SalesApp.Droid.Widgets
{
	using View = Android.Views.View;
	public class CircleToggleButton : RelativeLayout, IBackgroundColorable
	{
		private bool isChecked = false;
		private View viewContainer;
		private RelativeLayout toggleButton;
		private ImageView toggleButtonImage;
		private Drawable selectedDrawable;
		private Drawable deselectedDrawable;
		private int drawableSelectedId;
		private int drawableDeselectedId;


		public CircleToggleButton (Context context) : base(context)
		{
			Initialize ();
		}

		public CircleToggleButton (Context context, IAttributeSet attrs) : base (context, attrs)
		{
			Initialize ();
		}
		
		public CircleToggleButton (IntPtr ptr, Android.Runtime.JniHandleOwnership handleOnwerShip) : base (ptr, handleOnwerShip)
		{ }

		public CircleToggleButton (Context context, IAttributeSet attrs, int defstyle) : base (context, attrs, defstyle)
		{
			Initialize ();
		}
		
		public bool IsChecked
		{
			get{
				return isChecked;
			}
		}
		
		/// <summary>
		/// Tints only the blue drawable with SrcAtop, so the color shows while checked and the grey
		/// circle keeps its look.
		/// </summary>
		public void SetBackgroundColor(Color color){
			selectedDrawable.SetColorFilter (color, PorterDuff.Mode.SrcAtop);
		}
		
		public void SetSelected(){
			isChecked = true;
			RefreshState ();
		}
		
		public void SetDeselected(){
			isChecked = false;
			RefreshState ();
		}
		
		private void Initialize() {			
			LayoutInflater inflater = (LayoutInflater) Context.GetSystemService (Context.LayoutInflaterService);
			// Passing this as the root attaches the inflated layout to the view and returns the
			// view itself, so the lookups below search inside it.
			viewContainer =  inflater.Inflate (Resource.Layout.circle_toggle_button, this);
			toggleButton = viewContainer.FindViewById<RelativeLayout>(Resource.Id.circleToggleButton);
			toggleButtonImage = viewContainer.FindViewById<ImageView>(Resource.Id.circleToggleButtonImage);
			// Drawables are found by resource name at runtime; a name that isn't found yields id
			// 0.
			drawableSelectedId = Context.Resources.GetIdentifier ("shape_circle_blue", "drawable", Context.PackageName);
			drawableDeselectedId = Context.Resources.GetIdentifier ("shape_circle_grey", "drawable", Context.PackageName);
			selectedDrawable = Context.Resources.GetDrawable (drawableSelectedId);
			deselectedDrawable = Context.Resources.GetDrawable (drawableDeselectedId);
			// Starts with the grey circle to match isChecked being false; the image's visibility
			// is left to the layout until the first change.
			toggleButton.SetBackgroundDrawable (deselectedDrawable);
			Clickable = true;
			Click += CircleToggleButtonClick;
		}
		
		private void CircleToggleButtonClick (object sender, EventArgs e){
			isChecked = !isChecked;
			
			if (isChecked) {
				toggleButtonImage.Visibility = ViewStates.Visible;
				toggleButton.SetBackgroundDrawable (selectedDrawable);
			} else {
				toggleButtonImage.Visibility = ViewStates.Invisible;
				toggleButton.SetBackgroundDrawable (deselectedDrawable);
			}
		}		
		
		private void RefreshState(){
			if (isChecked) {
				toggleButtonImage.Visibility = ViewStates.Visible;
				toggleButton.SetBackgroundDrawable (selectedDrawable);
			} else {
				toggleButtonImage.Visibility = ViewStates.Invisible;
				toggleButton.SetBackgroundDrawable (deselectedDrawable);
			}
		}
	}
}
