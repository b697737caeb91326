/*
 * Image view that keeps its drawable's aspect ratio at the offered width: the height is the width
 * times the intrinsic height over the intrinsic width, rounded up.
 */
using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;

namespace SalesApp.Droid.Widgets
{
	public class DynamicImageView: ImageView 
	{
		public DynamicImageView (Context context) : base(context)
		{ }
		
		public DynamicImageView(IntPtr ptr, Android.Runtime.JniHandleOwnership handleOnwerShip) : base(ptr, handleOnwerShip)
		{ }

		public DynamicImageView (Context context, Android.Util.IAttributeSet attrs) : base (context, attrs)
		{ }
		
		protected override void OnMeasure (int widthMeasureSpec, int heightMeasureSpec)
		{
			Drawable d = this.Drawable;
			if(d != null){
				int width = MeasureSpec.GetSize(widthMeasureSpec);
				// For example, width 600 with a 400x300 drawable gives 600*300/400 = 450; the
				// float cast avoids integer division.
				int height = (int)Math.Ceiling(width * (float)d.IntrinsicHeight / d.IntrinsicWidth);
				SetMeasuredDimension(width, height);
			}else{
				base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
			}
		}
	}
}
