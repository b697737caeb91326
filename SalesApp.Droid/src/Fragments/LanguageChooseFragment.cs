using System;
using System.Collections.Generic;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using SalesApp.Droid.Adapters;

namespace SalesApp.Droid.Fragments
{
	using View = Android.Views.View;
	/// <summary>
	/// Phone language picker: the account's languages with a tick on the current one. A tap
	/// reports the language key through SelectCurrenLanguage.
	/// </summary>
	public class LanguageChooseFragment : BaseFragment
	{
		private List<LanguageAdapterModel> languageList;

		public event EventHandler<string> SelectCurrenLanguage = delegate { };

		/// <summary>
		/// Called once the view exists; the handler then calls InitializeLanguageList.
		/// </summary>
		public Action<LanguageChooseFragment> OnLanguageFragmentReady { get; set; }

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			return inflater.Inflate(Resource.Layout.layout_language_choose_fragment, container, false);
		}

		public override void OnActivityCreated(Bundle savedInstanceState)
		{
			base.OnActivityCreated(savedInstanceState);
			if (OnLanguageFragmentReady != null)
			{
				OnLanguageFragmentReady(this);
			}
		}

		public void InitializeLanguageList(List<LanguageAdapterModel> languageList, Color tickColor)
		{
			this.languageList = languageList;
			var languageAdapter = new LanguageAdapter(Activity, languageList, tickColor);
			languageAdapter.ItemsSelected += OnLanguageSelect;
			View.FindViewById<ListView>(Resource.Id.LanguageList).Adapter = languageAdapter;
		}

		/// <summary>
		/// e is an index into languageList, the order the adapter shows.
		/// </summary>
		private void OnLanguageSelect(object sender, int e)
		{
			SelectCurrenLanguage(this, languageList[e].LanguageKey);
		}
	}
}
