/*
 * Shows one catalogue product, picked by GroupPosition and ChildPosition from the categories of
 * the active topic's root view. It shows the name, subtitle, numbered benefits, photo and a grid
 * of media thumbnails whose documents can be selected for sharing. OnActivityCreated finds the
 * grid and the select-all button and calls Initialize to resolve the product. OnResume then builds
 * the thumbnail adapter through ReloadMediaList and loads the product image. A change of current
 * language rebuilds the list, and OnStop disposes the adapter and the photo view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Runtime;
using BelroNex.DownloadRepository;
using SalesApp.Droid.Activities;
using SalesApp.Droid.Widgets;
using SalesApp.Droid.Adapters.MediaThumbAdapter;

namespace SalesApp.Droid.Fragments
{
    using View = Android.Views.View;
    using Activity = Android.App.Activity;
    public class StartScreenProductFragment : BaseFragment
    {
		/// <summary>
		/// Built anew by each ReloadMediaList; null before the first OnResume and after OnStop.
		/// </summary>
		MediaThumbAdapter mediaAdapter;
		MediaThumbList mediaThumbList;
		/// <summary>
		/// Wrapped media in grid order; OnItemClick indexes it by the clicked position.
		/// </summary>
		List<WrappedThing> things;
		View viewContainer;
		TypefaceButton selectAllButton;
		/// <summary>
		/// True while the button offers unselect all; SelectAllButtonClick toggles on it.
		/// </summary>
		bool allSelected;
		Product product;
		
		public StartScreenProductFragment ()
		{
		}
		
                
        #region Properties
        /// <summary>
        /// Index into the category list built in Initialize; it must be set before
        /// OnActivityCreated. ChildPosition then picks the product among that category's children.
        /// </summary>
        public int GroupPosition
        {
            get;
            set;
        }

        public int ChildPosition
        {
            get;
            set;
        }
        
        protected AppData AppData
		{
			get { return SalesAppApplication.AppData; }
		}
		
        protected UserData UserData
		{
			get { return SalesAppApplication.UserData; }
		}
		#endregion
		
        #region Widgets
		protected TypefaceTextView WelcomeTextView
		{
			get { return this.View.FindViewById<TypefaceTextView>(Resource.Id.welcome_text); }
		}
		
		protected TypefaceTextView WelcomeSubtitle
		{
			get { return this.View.FindViewById<TypefaceTextView>(Resource.Id.welcome_subtitle); }
		}
		
		protected TypefaceTextView WelcomeContent
		{
			get { return this.View.FindViewById<TypefaceTextView>(Resource.Id.welcome_content); }
		}
		
		protected DynamicImageView ProductsPhoto
		{
			get { return this.View.FindViewById<DynamicImageView>(Resource.Id.products_photo); }
		}
		#endregion
		
		#region Fragment Implementation
		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			viewContainer = inflater.Inflate (Resource.Layout.start_screen_product_view, container, false);
			return viewContainer;
		}
		
		public override void OnActivityCreated (Bundle savedInstanceState)
		{
			base.OnActivityCreated (savedInstanceState);
			
			Color colorFontNormal = Color.ParseColor (this.SalesAppApplication.State.ProductCatalogueCategoryTableSelectionFontColor);
			Color colorFocus = Color.ParseColor (this.SalesAppApplication.State.BlueButtonFocus);
			
			mediaThumbList = viewContainer.FindViewById<MediaThumbList> (Resource.Id.productMediaGridView);
			selectAllButton = viewContainer.FindViewById<TypefaceButton> (Resource.Id.select_all_button);
			selectAllButton.SetBackgroundFocusColor(colorFontNormal, colorFocus);
            selectAllButton.SetFontColor(Color.ParseColor(this.SalesAppApplication.State.BlueButtonFontColor));
			
			selectAllButton.Text = Resources.GetString (Resource.String.select_all);
			// Assigns whatever mediaAdapter holds, which is still null on first creation; the
			// populated adapter is attached later by ReloadMediaList.
			mediaThumbList.Adapter = mediaAdapter;
			
			selectAllButton.Click += SelectAllButtonClick;
			
			Initialize();
		}
		
		/// <summary>
		/// Frees the adapter and the photo view. The next OnResume builds a new adapter, but
		/// Initialize does not run again, so product stays as resolved before.
		/// </summary>
		public override void OnStop ()
		{
			base.OnStop ();
			mediaThumbList.ItemClick -= OnItemClick;
			mediaAdapter.Dispose ();
			mediaAdapter = null;
			mediaThumbList.Adapter.Dispose ();
			mediaThumbList.Adapter = null;
			this.ProductsPhoto.Dispose();
			GC.Collect ();
		}
		
		public override void OnResume ()
		{
			base.OnResume ();
			// OnPause removed it; unhooked first, since Initialize has already added it on the
			// first resume.
			SalesApp.Droid.SalesAppApplication.UserData.CurrentLanguageChanged -= OnCurrentLanguageChange;
			SalesApp.Droid.SalesAppApplication.UserData.CurrentLanguageChanged += OnCurrentLanguageChange;
			
			// Uses the product resolved by Initialize and re-reads each document's selection from
			// the document request on every resume.
			ReloadMediaList ();
			
			if (!string.IsNullOrEmpty (product.ImageUrl)) {
				// The download continuation runs off the UI thread, so the image is set through
				// RunOnUiThread; a faulted download leaves the photo as it was.
				AppData.Downloads.Get (product.ImageUrl).ContinueWith (task =>{
					Activity.RunOnUiThread (() =>{
						 if (!task.IsFaulted) {
		                     var logoUri = Android.Net.Uri.Parse(task.Result.Path);
				             this.ProductsPhoto.SetImageURI(logoUri);
		                 }
	                });
				});
			}
		}
		#endregion
	
		#region Helper Methods
		public void Initialize()
		{
			RefreshBadge ();
			
			// Clicks are ignored from here until ReloadMediaList hooks the handler again.
			mediaThumbList.ItemClick -= OnItemClick;
			
            var topic = UserData.ActiveTopic;
			// Falls back to the StartWith topic when no topic is active.
			if (topic == null)
			{
				topic = UserData.StartWith;
			}
			 
	        var view = topic.RootView;
	        
	        var categoryList = new QueryList<Category> (UserData, view.Query);
			// Subscribed on every Initialize and in OnResume, and removed in OnPause.
			SalesApp.Droid.SalesAppApplication.UserData.CurrentLanguageChanged += OnCurrentLanguageChange;
			product = categoryList [GroupPosition].Children<Product> () [ChildPosition];
			
			WelcomeTextView.Text = product.Name;
	
			if (!string.IsNullOrEmpty (product.Subtitle)) {
				WelcomeSubtitle.Text = product.Subtitle;
				WelcomeSubtitle.Visibility = ViewStates.Visible;
			} else {
				WelcomeSubtitle.Visibility = ViewStates.Gone;
			}
			
			if (!string.IsNullOrEmpty (product.Benefits)) {
				WelcomeContent.Visibility = ViewStates.Visible;
				
				// Verifico si contiene "•" hago la lista con items bala
				string[] benefits = product.Benefits.Split ('\n');
				string allBenefits = string.Empty;
				int count = 1;
				// Empty lines are dropped. Lines containing a bullet are kept as they are, and
				// other lines get a running number. For example, "Fast", "• Cheap", "", "Safe"
				// become "1.     Fast", "• Cheap" and "2.     Safe", each followed by a blank
				// line.
				foreach(string line in benefits)
				{
					if (!string.IsNullOrEmpty(line))
		            {
						if (line.Contains("•"))
						{
							allBenefits += string.Format("{0}\n\n",line);
						}
			            else
			                {
								allBenefits += string.Format("{0}.     {1}\n\n",count, line);
								count++;
			                }
		            }
				}
				
				WelcomeContent.SetText (allBenefits, TextView.BufferType.Spannable);
				
			} else {
				WelcomeContent.Visibility = ViewStates.Gone;
			}
			
			Color selectionColor = Android.Graphics.Color.ParseColor (this.SalesAppApplication.State.ProductCatalogueCategoryTableSelectionColor);
		}
		
		public override void OnPause ()
		{
			base.OnPause ();
			SalesApp.Droid.SalesAppApplication.UserData.CurrentLanguageChanged -= OnCurrentLanguageChange;
		}
		
		void OnCurrentLanguageChange ()
		{
			ReloadMediaList ();
		}

		/// <summary>
		/// Rebuilds the wrappers and the adapter from product.MediaFiles. Selection is read from
		/// the active user's document request only for documents with sharing enabled; other items
		/// keep the wrapper's default. selectedAll turns false only on an unselected shareable
		/// document, so a product with none of those shows unselect all.
		/// </summary>
		private void ReloadMediaList()
		{
			Color selectionColor = Android.Graphics.Color.ParseColor (this.SalesAppApplication.State.ProductCatalogueCategoryTableSelectionColor);
			WrappedThing wrappedThing;
			bool selectedAll = true;
			
			things = new List<WrappedThing> ();
			
			foreach (var item in product.MediaFiles) {
				wrappedThing = new WrappedThing (item);
				var doc = item as Document;
				if (doc != null) {
					if (!doc.DisableShare) {
						wrappedThing.Selected = AppData.ActiveUserData.DocumentRequest.HasSelected (doc);
						if (!wrappedThing.Selected) {
							selectedAll = false;
						}
					}
				}
				
				things.Add (wrappedThing);
			}
			
			// Each reload hooks RefreshBadge and UnselectDoc on the new adapter.
			mediaAdapter = new MediaThumbAdapter (Activity, things, selectionColor);
			mediaAdapter.LoadingFinished = RefreshExpandableListView;
			mediaAdapter.RefreshBadge += OnRefreshBadge;
			mediaAdapter.UnselectDoc += OnUnselectDoc;
			
			// The button's text and allSelected follow the reloaded selection.
			if (selectedAll) {
				selectAllButton.Text = Resources.GetString (Resource.String.unselect_all);
				allSelected = true;
			} else {
				selectAllButton.Text = Resources.GetString (Resource.String.select_all);
				allSelected = false;
			}
			
			mediaThumbList.Adapter = mediaAdapter;
			
			(mediaThumbList.Adapter as MediaThumbAdapter).NotifyDataSetChanged ();
			
			// Invisible rather than Gone, so the button keeps its space in the layout when there
			// are no media.
			if (mediaAdapter.Count == 0) {
				selectAllButton.Visibility = ViewStates.Invisible;
			} else {
				selectAllButton.Visibility = ViewStates.Visible;
			}
			
			// Unhooked first, so repeated reloads keep a single click subscription.
			mediaThumbList.ItemClick -= OnItemClick;
			mediaThumbList.ItemClick += OnItemClick;
			
			RefreshBadge ();
		}

		/// <summary>
		/// Any unselected item resets the button to select all without checking the other items.
		/// </summary>
		void OnUnselectDoc (object sender, int e)
		{
			string text = Resources.GetString (Resource.String.select_all);
			allSelected = false;
			selectAllButton.Text = text;
		}

		/// <summary>
		/// A media item opens only when its content is on the device; otherwise a no-file popup is
		/// shown. For a document, the variant in the current language is checked. A gallery counts
		/// only if every image is downloaded, so an empty gallery never opens. URL documents and
		/// any other type always get the popup.
		/// </summary>
		private void OnItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{   
			Java.Lang.Object item  = mediaThumbList.GetItemAtPosition(e.Position);
			Thing thing = ((things[e.Position])).Thing;
			bool downloaded = false;
			if (thing is Document) {
				Document doc = (Document)thing;
				doc = doc.LanguageVariant (SalesApp.Droid.SalesAppApplication.UserData.CurrentLanguage);
				downloaded = doc.Downloaded;
			} else if (thing is ImageGallery) {
				
				ImageGallery imgGal = (ImageGallery)thing;
				foreach (ImageGalleryImage img in imgGal.Images) {
					downloaded = img.Downloaded;
					if (!downloaded)
						break;
				}
			} else if (thing is UrlDocument) {				
                downloaded = false;
			}
 
			if (!downloaded) {
				NofilePopUp popUp = new NofilePopUp (Activity);
				// The popup is colored only when the selection font color is set; otherwise it
				// keeps its own colors.
				if (this.SalesAppApplication.State.ProductCatalogueCategoryTableSelectionFontColor != null) {
					Color colorFont = Android.Graphics.Color.ParseColor(this.SalesAppApplication.State.BlueButtonFontColor);
					Color colorFontNormal = Android.Graphics.Color.ParseColor(this.SalesAppApplication.State.ProductCatalogueCategoryTableSelectionFontColor);
					popUp.Colorize(colorFontNormal,colorFontNormal,colorFont);	
				}
				popUp.Show ();
				return;
			}
			
			// The item is handed to the preview through the application object, not through the
			// intent.
			SalesAppApplication.ThingToView = thing;
	        
	        var intent = new Intent(Activity, typeof (MediaPreviewActivity));
	        StartActivity(intent);
        }
		
		private void OnRefreshBadge (object sender,int e)
		{
			RefreshBadge ();
		}
	

		/// <summary>
		/// The badge refresh needs HomeActivity as the host; under any other activity nothing
		/// happens.
		/// </summary>
		void RefreshBadge ()
		{
			var home = Activity as HomeActivity;
			if (home != null)
				home.RefreshBagde ();	
		}

		/// <summary>
		/// Assigned as the adapter's LoadingFinished callback; it does nothing.
		/// </summary>
		void RefreshExpandableListView ()
		{

		}
		
		/// <summary>
		/// Updates both the grid and the adapter, then refreshes the badge and swaps the button
		/// text to the opposite action.
		/// </summary>
		void SelectAllButtonClick (object sender, EventArgs e)
		{	
			string text = string.Empty;
			if (allSelected) {
				text = Resources.GetString (Resource.String.select_all);
				mediaThumbList.DeselectAll ();
				mediaAdapter.UnSelectAll ();
				allSelected = false;
			} else {
				text = Resources.GetString (Resource.String.unselect_all);
				mediaThumbList.SelectAll ();
				mediaAdapter.SelectAll ();
				allSelected = true;
			}			
			
			var home = Activity as HomeActivity;
			if (home != null)
				home.RefreshBagde ();	
			
			selectAllButton.Text = text;
		}
		
		private void OnKeepIntouchClick (object sender, EventArgs e)
		{
			HomeActivity home = Activity as HomeActivity;
			if (home != null)
				home.ShowFormScreen ();
		}
		#endregion
    }
}
