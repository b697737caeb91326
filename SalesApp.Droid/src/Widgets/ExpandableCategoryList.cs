/*
 * Expandable category list that keeps one child selected at a time. It stores the adapter in a
 * typed property and also hands it to the base list. On a child tap it clears the previous child's
 * Selected flag, sets the tapped child's flag and invalidates the adapter so the rows redraw.
 */
using System;
using Android.Content;
using Android.Widget;
using Android.Views;
using Android.Util;
using SalesApp.Droid.Adapters.CategoryAdapter;
using SalesApp.Droid.Adapters;
using Android.Graphics;

namespace SalesApp.Droid.Widgets
{
	public class ExpandableCategoryList : ExpandableListView 
	{
		private CategoryChildModel lastChildModel;

		public ExpandableCategoryList (Context context) : base(context)
		{
			Initialize();
		}
		
		public ExpandableCategoryList (Context context, IAttributeSet attrs) : base (context, attrs)
		{
			Initialize();
		}
		
		public ExpandableCategoryList(IntPtr ptr, Android.Runtime.JniHandleOwnership handleOnwerShip) : base(ptr, handleOnwerShip)
		{ }

		public ExpandableCategoryList (Context context, IAttributeSet attrs, int defstyle) : base (context, attrs, defstyle)
		{
			Initialize();
		}

		protected Adapters.CategoryAdapter.CategoryAdapter CategoryAdapter { get; set;}
		
		/// <summary>
		/// The adapter must be set through this overload, because HandleChildClick reads
		/// CategoryAdapter, and the base SetAdapter alone would leave that property unset.
		/// </summary>
		public void SetAdapter (Adapters.CategoryAdapter.CategoryAdapter adapter)
		{
			CategoryAdapter = adapter;
            IExpandableListAdapter expandAdapter = adapter; 
            SetAdapter(expandAdapter);
		}
		
		public void SetFontColor(Color color){
		}
		
		public void SetBackgroundColor(Color color){
		}
		
		private void Initialize ()
		{
			ChoiceMode = ChoiceMode.Single;
            ChildClick += HandleChildClick;
			OverScrollMode = OverScrollMode.Never;
		}
		
		private void HandleChildClick (object sender, ChildClickEventArgs e)
		{
			// Tapping the same child again clears its flag and then sets it again, so it stays
			// selected.
			if (lastChildModel != null) {
				lastChildModel.Selected = false;
			}
			
			CategoryChildModel childModel = CategoryAdapter.GetModel(e.GroupPosition, e.ChildPosition);
			childModel.Selected = true;
			lastChildModel = childModel;
			
			CategoryAdapter.NotifyDataSetInvalidated ();
		}
	} 
}
