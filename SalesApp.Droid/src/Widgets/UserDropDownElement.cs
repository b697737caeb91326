/*
 * A menu entry inflated from a layout that holds one title text view, whose text SetText replaces.
 * UserDropDown fills three of these and listens to their clicks, and the color setters leave the
 * view unchanged.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using SalesApp.Droid.Widgets.Interfaces;
using System;

namespace SalesApp.Droid.Widgets
{
    using View = Android.Views.View;
    public class UserDropDownElement : FrameLayout, IBackgroundColorable
    {
        private View viewContainer;
        private TextView userDropDownElementTitle;

        public UserDropDownElement(Context context) : base(context)
        {
            Initialize();
        }

        public UserDropDownElement(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public UserDropDownElement(IntPtr ptr, Android.Runtime.JniHandleOwnership handleOnwerShip) : base(ptr, handleOnwerShip)
        {
        }

        public UserDropDownElement(Context context, IAttributeSet attrs, int defstyle) : base(context, attrs, defstyle)
        {
            Initialize();
        }

        public void SetFontColor(Android.Graphics.Color color)
        {
        }

        public void SetBackgroundColor(Android.Graphics.Color color)
        {
        }

        public void SetText(string text)
        {
            this.userDropDownElementTitle.Text = text;
        }

        private void Initialize()
        {
            var inflater = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
            // Inflating with this as root attaches the layout to this view, so the title is found
            // inside it. SetText relies on Initialize having run.
            viewContainer = inflater.Inflate(Resource.Layout.UserDropDownElementLayout, this);
            this.userDropDownElementTitle = this.viewContainer.FindViewById<TextView>(Resource.Id.UserDropDownElementTitle);
        }
    }
}
