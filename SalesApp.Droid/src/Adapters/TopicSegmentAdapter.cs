/*
 * Lays out a list of topics as TopicSegment views followed by one extra slot that either offers
 * adding a topic or is hidden. The constructor appends an empty Topic to the list, so the last
 * position is that slot and Count includes it. A click on a topic segment raises OnTopicSelected,
 * or in remove mode marks the segment and raises OnRemoveTopic; RemoveActiveTopic then deletes the
 * marked segment's topic and has the list rebuild its views.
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
using SalesApp.Droid;
using SalesApp.Droid.Widgets;

namespace SalesApp.Droid.Adapters
{
    using View = Android.Views.View;
    public class TopicSegmentAdapter : BaseAdapter
    {
        Context context;
        List<Topic> topicList;
        /// <summary>
        /// Segment marked by the last click made in remove mode, or null after a click outside
        /// remove mode or after a removal.
        /// </summary>
        TopicSegment lastActiveTopicSegment;
        TopicSegmentColorModel colorModel;
        bool removeMode;

        public event EventHandler OnRemoveTopic = delegate {};
        public event EventHandler OnAddTopic = delegate {};
        public event EventHandler OnTopicSelected = delegate {};

        public TopicSegmentAdapter(Context context, List<Topic> topicList, bool addEnabled, TopicSegmentColorModel colorModel)
        {
            this.context = context;
            this.topicList = topicList;
            // The list is the caller's own object, so the caller sees the appended placeholder as
            // well; a second adapter built on the same list would append another one.
            this.topicList.Add(new Topic());
            this.AddEnabled = addEnabled;
            this.colorModel = colorModel;
        }

        /// <summary>
        /// Turning remove mode off clears the highlight on the last segment marked for removal.
        /// </summary>
        public bool RemoveMode
        {
            set
            {
                if (value == false && lastActiveTopicSegment != null)
                {
                    lastActiveTopicSegment.SetInactive();
                }
                this.removeMode = value;
            }
        }

        public bool AddEnabled
        {
            get;
            set;
        }

        public override int Count
        {
            get
            {
                return topicList.Count;
            }
        }

        public override Java.Lang.Object GetItem(int position)
        {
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
                convertView = new TopicSegment(context, colorModel);
            }

            TopicSegment topicSegment = (TopicSegment)convertView;
            // Both handlers are detached first because a recycled segment may have been bound as a
            // topic or as the add slot before; without this one click could raise both handlers or
            // the same one twice.
            topicSegment.Click -= TopicSegmentClick;
            topicSegment.Click -= AddTopicClick;

            // Every position but the last shows a real topic and is made visible again in case
            // this view was hidden as the last slot; the last position shows the add control when
            // AddEnabled is true and is hidden otherwise.
            if (position != topicList.Count - 1)
            {
                topicSegment.Topic = topicList[position];
                topicSegment.Visibility = ViewStates.Visible;
                topicSegment.Click += TopicSegmentClick;
            }
            else if (AddEnabled == false && position == topicList.Count - 1)
            {
                topicSegment.Visibility = ViewStates.Gone;
            }
            else if (AddEnabled == true && position == topicList.Count - 1)
            {
                topicSegment.SetLast();
                topicSegment.Click += AddTopicClick;
            }
            

            return convertView;
        }

        public void RemoveActiveTopic()
        {
            if (lastActiveTopicSegment != null)
            {
                lastActiveTopicSegment.SetInactive();
                // Removing the topic shrinks Count by one, and invalidating makes the list rebind
                // every segment against the shortened list.
                topicList.Remove(lastActiveTopicSegment.Topic);
                lastActiveTopicSegment = null;
                NotifyDataSetInvalidated();
            }
        }

        /// <summary>
        /// The sender is passed on to handlers as the Topic, with null arguments. The segment is
        /// remembered only when this click marked it for removal.
        /// </summary>
        void TopicSegmentClick(object sender, EventArgs args)
        {
            TopicSegment topicSegment = (TopicSegment)sender;
            if (removeMode)
            {
                // Only one segment stays marked: a different, earlier marked segment is unmarked
                // before this one is marked.
                if (lastActiveTopicSegment != null && lastActiveTopicSegment != topicSegment) 
                {
                    lastActiveTopicSegment.SetInactive();
                }
                topicSegment.SetToRemove();
                if (OnRemoveTopic != null) {
                    OnRemoveTopic(topicSegment.Topic, null);
                }

            } else {
                if (OnTopicSelected != null)
                {
                    OnTopicSelected(topicSegment.Topic, null);
                }
            }
            lastActiveTopicSegment = removeMode ? topicSegment : null;
        }

        void AddTopicClick(object sender, EventArgs args)
        {
            if (OnAddTopic != null)
            {
                // The sender here is the adapter, whereas topic clicks pass the Topic as sender.
                OnAddTopic(this, null);
            }
        }
    }
}
