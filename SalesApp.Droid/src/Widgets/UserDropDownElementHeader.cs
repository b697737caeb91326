/*
 * The header entry of the user menu, inflated from a layout with a title and an email text view.
 * SetText fills both, and SetFontColor colors only the email line, leaving the title as it was.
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
    public class UserDropDownElementHeader : FrameLayout, IBackgroundColorable
    {
        private View viewContainer;
        private TextView userDropDownElementTitle;
        private TextView userDropDownElementEmail;

        public UserDropDownElementHeader(Context context) : base(context)
        {
            Initialize();
        }

        public UserDropDownElementHeader(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public UserDropDownElementHeader(IntPtr ptr, Android.Runtime.JniHandleOwnership handleOnwerShip) : base(ptr, handleOnwerShip)
        {
        }

        public UserDropDownElementHeader(Context context, IAttributeSet attrs, int defstyle) : base(context, attrs, defstyle)
        {
            Initialize();
        }

        public void SetFontColor(Android.Graphics.Color color)
        {
            this.userDropDownElementEmail.SetTextColor(color);
        }

        public void SetBackgroundColor(Android.Graphics.Color color)
        {
        }

        /// <summary>
        /// UserDropDown passes the full name as the title and the username as the second value.
        /// </summary>
        public void SetText(string title, string email)
        {
            this.userDropDownElementTitle.Text = title;
            this.userDropDownElementEmail.Text = email;
        }

        private void Initialize()
        {
            var inflater = (LayoutInflater)Context.GetSystemService(Android.Content.Context.LayoutInflaterService);
            // Attaches the layout to this view. Both text views must exist in it, because SetText
            // and SetFontColor use them without checks.
            viewContainer = inflater.Inflate(Resource.Layout.UserDropDownElementHeader, this);
            this.userDropDownElementTitle = this.viewContainer.FindViewById<TextView>(Resource.Id.UserDropDownElementTitle);
            this.userDropDownElementEmail = this.viewContainer.FindViewById<TextView>(Resource.Id.UserDropDownElementEmail);
        }
    }
}
