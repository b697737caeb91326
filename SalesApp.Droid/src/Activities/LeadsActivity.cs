/*
 * Shows the leads screen, which LeadsFragment.ShowLeads builds inside the leads_content layout.
 * The Save and Cancel buttons and the loading bar take their colors from the hex strings in the
 * shared SalesAppApplication.State, which LoginActivity fills with defaults. A touch listener on
 * the content area shows or hides the soft keyboard. Cancel detaches both button handlers and
 * closes the screen.
 */
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Android.OS;
using Android.Graphics;
using SalesApp.Droid.Widgets;
using System;

namespace SalesApp.Droid.Activities
{
    using View = Android.Views.View;
    using Activity = Android.App.Activity;
    [Activity]
    public class LeadsActivity : BaseActivity, View.IOnTouchListener
    {
        /// <summary>
        /// Set in OnCreate after the layout is inflated; it shows the header logo from State when
        /// that logo has a path.
        /// </summary>
        private ImageView copilotLogo;
        /// <summary>
        /// Each of these properties calls FindViewById on every access and caches nothing, so they
        /// return null until SetContentView has run.
        /// </summary>
        protected Widgets.ProgressBar LoadingBar
        {
            get { return FindViewById<Widgets.ProgressBar>(Resource.Id.loadingBar); }
        }

        protected TypefaceButton Save
        {
            get { return FindViewById<TypefaceButton>(Resource.Id.btnSave); }
        }

        protected TypefaceButton Cancel
        {
            get { return FindViewById<TypefaceButton>(Resource.Id.btnCancel); }
        }

        protected LinearLayout LeadsContent
        {
            get { return FindViewById<LinearLayout>(Resource.Id.leads_content); }
        }

        /// <summary>
        /// Shows the keyboard when the touched view is a TypefaceEditText and hides it for any
        /// other view, so tapping the content background dismisses it. Returning true marks the
        /// touch as handled.
        /// </summary>
        public bool OnTouch(View v, MotionEvent e)
        {
            var inputManager = (InputMethodManager)GetSystemService(Activity.InputMethodService);
            if (v != null)
            {
                var isTypeFace = (v is TypefaceEditText);
                if (isTypeFace)
                {
                    inputManager.ShowSoftInput(v, ShowFlags.Implicit);
                }
                else
                {
                    inputManager.HideSoftInputFromWindow(v.WindowToken, HideSoftInputFlags.None);
                }
            }
            return true;
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The layout must be inflated first, because the listener, the fragment and the
            // Initialize and Colorize calls below all find their views through the lookup
            // properties.
            this.SetContentView(Resource.Layout.leads);
            LeadsContent.SetOnTouchListener(this);
            Fragments.LeadsFragment.ShowLeads(this, LeadsContent);
            Initialize();
            Colorize();

            copilotLogo = FindViewById<ImageView>(Resource.Id.copilot_logo);


            // If the logo or its path is missing, the image from the layout stays.
            if (SalesAppApplication.State.ProductCatalogueHeaderLogo != null && !string.IsNullOrEmpty(SalesAppApplication.State.ProductCatalogueHeaderLogo.Path))
            {
                Android.Net.Uri path = Android.Net.Uri.Parse(SalesAppApplication.State.ProductCatalogueHeaderLogo.Path);
                copilotLogo.SetImageURI(path);
            }
        }


        /// <summary>
        /// Color.ParseColor throws on a null or badly formed string, so every State value read here
        /// must already hold a hex color string.
        /// </summary>
        private void Colorize()
        {
            //Colorize controls with backbone color
            var blueButtonFontColor = Color.ParseColor(SalesAppApplication.State.BlueButtonFontColor);
            var greenTableSelectionColor = Color.ParseColor(SalesAppApplication.State.ProductCatalogueProductTableSelectionColor);
            var greenCategoryTableSelectionFontColor = Color.ParseColor(SalesAppApplication.State.ProductCatalogueCategoryTableSelectionFontColor);
            var blueButtonFocusColor = Color.ParseColor(SalesAppApplication.State.BlueButtonFocus);
            var productCatalogueCategorySeparatorColor = Color.ParseColor(SalesAppApplication.State.ProductCatalogueCategorySeparatorColor);
            var grayButtonFocusColor = Color.ParseColor(SalesAppApplication.State.GrayButtonFocus);
            var productCatalogueProdTableBackCol = Color.ParseColor(SalesAppApplication.State.ProductCatalogueProductTableBackgroundColor);

            // Save shows the category selection font color normally and the blue focus color when
            // focused. Cancel pairs the separator color with the gray focus color.
            Save.SetBackgroundFocusColor(greenCategoryTableSelectionFontColor, blueButtonFocusColor);
            Save.SetFontColor(blueButtonFontColor);
            Cancel.SetBackgroundFocusColor(productCatalogueCategorySeparatorColor, grayButtonFocusColor);

            var loadingBarColor = this.Resources.GetColor(Resource.Color.white);
            LoadingBar.SetBackgroundColor(loadingBarColor);
        }

        private void Initialize()
        {
            Save.Click += OnSaveClick;
            Cancel.Click += OnCancelClick;
        }

        /// <summary>
        /// Both handlers are detached before Finish, so further taps while the activity closes
        /// reach neither handler.
        /// </summary>
        private void OnCancelClick(object sender, EventArgs e)
        {
            Save.Click -= OnSaveClick;
            Cancel.Click -= OnCancelClick;

            this.Finish();
        }

        private void OnSaveClick(object sender, EventArgs e)
        {
        }
    }
}
