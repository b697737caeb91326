using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using SalesApp.Droid.Widgets.Interfaces;

namespace SalesApp.Droid.Widgets
{
    /// <summary>
    /// An edit text with the asset font. Screens open the soft keyboard when one is touched.
    /// </summary>
    public class TypefaceEditText : EditText, IFontColorable
    {
        public TypefaceEditText(Context context) : base(context)
        {
            AssetTypeface.Apply(this, null);
        }

        public TypefaceEditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            AssetTypeface.Apply(this, attrs);
        }

        public TypefaceEditText(Context context, IAttributeSet attrs, int defstyle) : base(context, attrs, defstyle)
        {
            AssetTypeface.Apply(this, attrs);
        }

        /// <summary>
        /// The handle constructor leaves the font as it is.
        /// </summary>
        public TypefaceEditText(IntPtr javaReference, JniHandleOwnership handle) : base(javaReference, handle)
        {
        }

        public void SetFontColor(Color color)
        {
            SetTextColor(color);
        }
    }
}
