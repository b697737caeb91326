/*
 * Shows a list of users as UserSegment tiles in an Android adapter view. Count includes the
 * placeholder the constructor appends, and GetView draws that last position with SetLast and no
 * click handler. Every other position shows its user, and a click raises UserItemClick with the
 * tapped segment's User.
 */
using System;
using System.Collections.Generic;
using Android.Widget;
using Android.Content;
using Android.Views;
using Android.Util;
using Android.App;
using Android.Graphics;
using Android.Runtime;
using Android.Graphics.Drawables;
using SalesApp.Droid.Widgets;

namespace SalesApp.Droid.Adapters
{
    using View = Android.Views.View;
    public class UserSegmentAdapter : BaseAdapter
    {
        Context context;
        List<User> userList;
        /// <summary>
        /// Written on each user click and read only to pass on that segment's User.
        /// </summary>
        UserSegment lastActiveUserSegment;
        UserSegmentColorModel colorModel;
        /// <summary>
        /// Passed to each new UserSegment; recycled views keep the value they were built with.
        /// </summary>
        bool isTablet;
    

        /// <summary>
        /// Starts with an empty handler, so raising it with no subscribers does nothing.
        /// </summary>
        public event EventHandler<User> UserItemClick = delegate {};

        /// <summary>
        /// The caller's list gets a placeholder User appended, which fills the last slot drawn by
        /// SetLast.
        /// </summary>
        public UserSegmentAdapter(Context context, List<User> userList, UserSegmentColorModel colorModel, bool isTablet)
        {
            this.context = context;
            this.userList = userList;
            this.userList.Add (new User ());
            this.colorModel = colorModel;
            this.isTablet = isTablet;
        }

        public override int Count
        {
            get
            {
                // Includes the placeholder, so a list of 3 users gives a count of 4.
                return this.userList.Count;
            }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            // Returns no item, so users reach callers only through UserItemClick.
            return null;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            if (convertView == null)
            {
                // Views are built in code rather than inflated, so each view this adapter hands
                // out is a UserSegment and the casts below hold.
                convertView = new UserSegment(this.context, this.colorModel, this.isTablet);
            }

            // The last position is the placeholder tile and gets no click handler; a recycled
            // user tile loses its own.
            if (position != userList.Count - 1)
            {
                ((UserSegment)convertView).SetUser(userList[position]);
                ((UserSegment)convertView).Click -= UserSegmentClick;
                ((UserSegment)convertView).Click += UserSegmentClick;
            }
            else
            {
                ((UserSegment)convertView).Click -= UserSegmentClick;
                ((UserSegment)convertView).SetLast();
            }

            return convertView;
        }

        void UserSegmentClick(object sender, System.EventArgs args)
        {
            UserSegment userSegment = (UserSegment)sender;
            lastActiveUserSegment = userSegment;
            if (UserItemClick != null) {
                // The User is read from the segment, so it is whatever the last SetUser call on
                // that recycled view set.
                UserItemClick(sender, lastActiveUserSegment.User);
            }
        }
    }
}
