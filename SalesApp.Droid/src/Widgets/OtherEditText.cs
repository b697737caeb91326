/*
 * Provides the free-text box for an "other" answer: a hidden, single-line, full-width edit box
 * with a top margin and a hint asking the user to specify the answer. It holds no data itself; its
 * owner shows it, reads its text and saves it.
 */
using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace SalesApp.Droid.Widgets
{
    public class OtherEditText : TypefaceEditText
	{
		public OtherEditText(Context ctx, FormEditTextColorModel colorModel) : base(ctx)
		{
			Initialize(colorModel);
		}

		public OtherEditText(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Initialize();
		}

		public OtherEditText(Context context, IAttributeSet attrs, int defstyle) : base(context, attrs, defstyle)
		{
			Initialize();
		}

		public OtherEditText(IntPtr javaReference, JniHandleOwnership handle) : base(javaReference, handle)
		{
			Initialize();
		}

	    private void Initialize(FormEditTextColorModel colorModel = null)
	    {
	        // The TextSize property takes scaled pixels while GetDimension returns pixels;
	        // FormMultiCheckBox sets the size again in pixels after creating the box.
	        TextSize = Context.Resources.GetDimension(Resource.Dimension.formElementsFontSize);
            SetHintTextColor(Context.Resources.GetColor(Resource.Color.fadedBlack));
	        SetSingleLine();
	        SetLines(1);

            int paddingLeft = Convert.ToInt32(Context.Resources.GetDimension(Resource.Dimension.componentHorizontalPadding));
            int paddingTopBottom = Convert.ToInt32(Context.Resources.GetDimension(Resource.Dimension.componentVerticalPadding));
            SetPadding(paddingLeft, paddingTopBottom, paddingLeft, paddingTopBottom);

            if (colorModel != null)
	        {
	            // Unlike FormSingleEditText, the colour model sets only the text colour here; the
	            // hint keeps the faded colour unless the owner changes it.
	            SetTextColor(colorModel.FontColor);

	            var shape = new GradientDrawable();
	            shape.SetShape(ShapeType.Rectangle);
	            shape.SetColor(colorModel.BackgroundColor);
	            shape.SetCornerRadius(Context.Resources.GetDimension(Resource.Dimension.borderWidth));
	            SetBackgroundDrawable(shape);
	        }
	        // Its own layout parameters give full width and a top margin taken from the horizontal
	        // margin dimension.
	        var layoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
	        var topMargin = (int)Context.Resources.GetDimension(Resource.Dimension.componentHorizontalMargin);
            layoutParams.SetMargins(0, topMargin, 0, 0);
	        LayoutParameters = layoutParams;
            // Starts hidden; the owner must make it visible.
            Visibility = ViewStates.Gone;
	        Hint = Context.Resources.GetString(Resource.String.specifyAnswer);
		}
	}
}
