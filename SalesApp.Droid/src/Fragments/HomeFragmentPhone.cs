/*
 * Inflates the home layout and, once the hosting activity exists, hands the layout's category list
 * view to the OnFragmentReady callback so the caller can fill it.
 */
using System;
using Android.OS;
using Android.Views;
using SalesApp.Droid.Widgets;

namespace SalesApp.Droid.Fragments
{
	using View = Android.Views.View;
	/// <summary>
	/// Phone home screen: the category list. HomeActivity fills it once the list exists.
	/// </summary>
	public class HomeFragmentPhone : BaseFragment
	{
		public Action<ExpandableCategoryList> OnFragmentReady { get; set; }

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			return inflater.Inflate(Resource.Layout.layout_home_fragment, container, false);
		}

		public override void OnActivityCreated(Bundle savedInstanceState)
		{
			base.OnActivityCreated(savedInstanceState);
			// The callback is optional; when none is set the list is not looked up and nothing
			// fills it.
			if (OnFragmentReady != null)
			{
				OnFragmentReady(View.FindViewById<ExpandableCategoryList>(Resource.Id.categoryListView));
			}
		}
	}
}
