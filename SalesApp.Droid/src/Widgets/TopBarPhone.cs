/*
 * Phone top bar that inflates top_bar_tab_layout and raises ShowFlyoutClick when either the opener
 * button or the logo is tapped. Progress calls pass straight to its ProgressBarWithPopup, whose
 * background uses the selection color. AccountFragment uses FirstButton and SecondButton on
 * phones.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Util;
using SalesApp.Droid.Widgets.Interfaces;
using Android.Graphics;

namespace SalesApp.Droid.Widgets
{
    using View = Android.Views.View;
    public class TopBarPhone : FrameLayout, IProgressDisplayMenu, IFlyoutOpener
    {
        private View viewContainer;
        private ProgressBarWithPopup progressBar;
        private FrameLayout flyoutOpenerButton;
        private ImageView copilotLogo;
        public ImageView CopilotLogo
        { 
            get
            {
                return copilotLogo;
            }
        }

        public Action ShowFlyoutClick{ get; set; }

        /// <summary>
        /// Each read looks up the account screen's button ids inside this bar again; FirstButton is
        /// the cancel id and SecondButton the save id.
        /// </summary>
        public TypefaceButton FirstButton{ get{ return FindViewById<TypefaceButton>(Resource.Id.accountActivity_cancel_button); } }
        public TypefaceButton SecondButton{ get{ return FindViewById<TypefaceButton>(Resource.Id.accountActivity_save_button); } }

        public TopBarPhone(Context context) : base(context)
        {
            Initialize();
        }

        public TopBarPhone(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

		/// <summary>
		/// Wraps an existing Java instance and skips Initialize, so progressBar and the other
		/// fields are not set on this path.
		/// </summary>
		public TopBarPhone (IntPtr ptr, JniHandleOwnership handleOnwerShip) : base (ptr, handleOnwerShip)
		{
		}

		public TopBarPhone (Context context, IAttributeSet attrs, int defstyle) : base (context, attrs, defstyle)
		{
			Initialize ();
		}

        public void HideProgressPopup()
        {
            progressBar.HideProgressPopup();
        }

        public void ShowProgressPopup()
        {
            progressBar.ShowProgressPopup();
        }

        public void SetDownloadProgress(int progress)
        {
            progressBar.SetProgress(progress);
        }

        public void SetParentForPopups(View homeActivityView)
        {
            // The progress bar's popup attaches to the view passed here.
            progressBar.ParentView = homeActivityView;
        }

        private void Initialize()
        {
            LayoutInflater inflater = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
            viewContainer = inflater.Inflate(Resource.Layout.top_bar_tab_layout, this);
            progressBar = viewContainer.FindViewById<ProgressBarWithPopup>(Resource.Id.topBar_progress_bar);
            flyoutOpenerButton = viewContainer.FindViewById<FrameLayout>(Resource.Id.top_bar_phone_show_flyout_button);
            copilotLogo = viewContainer.FindViewById<ImageView>(Resource.Id.topBar_copilot_logo);

            flyoutOpenerButton.Click += OnShowFlyoutButtonClick;
            // Tapping the logo does the same as the opener button.
            copilotLogo.Click += OnShowFlyoutButtonClick;
            var customColor = Color.ParseColor(((SalesAppApplication)Context.ApplicationContext).State.ProductCatalogueCategoryTableSelectionColor);

            progressBar.SetBackgroundColor(customColor);
            // With Max at 100, SetDownloadProgress(50) marks half of the bar.
            progressBar.Max = 100;
        }

        private void OnShowFlyoutButtonClick(object sender, EventArgs e)
        {
            if (ShowFlyoutClick != null)
                ShowFlyoutClick();
        }
    }
}
