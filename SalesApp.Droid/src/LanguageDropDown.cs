/*
 * Shows a drop button that opens a popup list of languages and reports the key of the language
 * picked. Initialize inflates the button layout into this view. It also inflates a separate,
 * detached list layout that becomes the popup content. InitializeLanguageList must then supply the
 * languages and tick color before any selection, because the selection handler indexes into that
 * list. Clicking the button opens or closes a PopupView anchored below it, and HideDropDown closes
 * it from outside. A picked row reaches OnLanguageSelect, which raises SelectCurrenLanguage with
 * that row's LanguageKey.
 */
using Android.Content;
using Android.Graphics;
using Android.Widget;
using Android.Util;
using Android.Views;
using SalesApp.Droid.Adapters;
using SalesApp.Droid.Widgets;
using SalesApp.Droid.Widgets.Interfaces;
using System;
using System.Collections.Generic;

namespace SalesApp.Droid
{
    using View = Android.Views.View;
    public class LanguageDropDown : FrameLayout
    {
        private View viewContainer;
        private LayoutInflater inflater;
        private LanguageDropButton dropButton;
        private ListView languageListView;
        private View dorpdownView;
        private PopupView userPopupView;
        private LanguageAdapter languageAdapter;
        private List<LanguageAdapterModel> languageList;

        private float density;

        /// <summary>
        /// Starts with an empty delegate, so raising it with no outside subscribers still works.
        /// </summary>
        public event EventHandler<string> SelectCurrenLanguage = delegate { };

        public LanguageDropDown(Context context) : base(context)
        {
            Initialize();
        }

        public LanguageDropDown(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public LanguageDropDown(IntPtr ptr, Android.Runtime.JniHandleOwnership handleOnwerShip) : base(ptr, handleOnwerShip)
        {
        }

        public LanguageDropDown(Context context, IAttributeSet attrs, int defstyle) : base(context, attrs, defstyle)
        {
            Initialize();
        }

        public View PopupParentView { get; set; }

        public void SetFontColor(Android.Graphics.Color color)
        {
        }

        public void SetBackgroundColor(Android.Graphics.Color color)
        {
        }

        public void InitializeLanguageList(List<LanguageAdapterModel> languageList, Android.Graphics.Color tickColor)
        {
            this.languageList = languageList;
            // Replaces any earlier adapter; the list stored above is the one OnLanguageSelect
            // indexes into.
            languageAdapter = new LanguageAdapter(this.Context, this.languageList, tickColor);
            languageAdapter.ItemsSelected += OnLanguageSelect;
            languageListView.Adapter = languageAdapter;
        }

        public void HideDropDown()
        {
            if (userPopupView != null)
            {
                userPopupView.Dismiss();
            }
        }

        public void SetCurrentLanguage()
        {
        }

        private void Initialize()
        {
            density = Resources.DisplayMetrics.Density;
            inflater = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
            // With a non-null root, the inflated layout is attached to this view and the root
            // itself is returned.
            this.viewContainer = inflater.Inflate(Resource.Layout.LanguageDropDownLayout, this);
            // A null root leaves this layout detached, so it can be handed to PopupView as popup
            // content.
            dorpdownView = inflater.Inflate(Resource.Layout.LanguageDropDownListView, null);

            languageListView = dorpdownView.FindViewById<ListView>(Resource.Id.LanguageDropDownListView);
            languageListView.OverScrollMode = OverScrollMode.Never;
            languageListView.ItemsCanFocus = true;
            languageListView.ChoiceMode = ChoiceMode.Single;

            dropButton = this.viewContainer.FindViewById<LanguageDropButton>(Resource.Id.LanguageDropButton);
            dropButton.Click += ViewContainerClick;
        }

        private void OnLanguageSelect(object sender, AdapterView.ItemSelectedEventArgs e)
        {

        }

        /// <summary>
        /// e is a row index into languageList; for example, 1 raises the key of the second
        /// language.
        /// </summary>
        private void OnLanguageSelect(object sender, int e)
        {
            if (SelectCurrenLanguage != null)
                SelectCurrenLanguage(this, this.languageList[e].LanguageKey);
        }

        private void ViewContainerClick(object sender, EventArgs e)
        {
            // When no popup is showing, a new one is built around the same list view; otherwise
            // the current one is closed.
            if (userPopupView == null || !userPopupView.IsShowing)
            {
                userPopupView = new PopupView(dorpdownView, ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                // Sizes are in dp scaled to pixels. With a density of 2.0 the width is 500 px, and
                // the popup shifts 360 px left of the button's left edge.
                userPopupView.Width = (int)(250 * density);
                var offsetDip = -180 * density;
                userPopupView.ShowAsDropDown(dropButton, (int)offsetDip, 0);
            }
            else
            {
                userPopupView.Dismiss();
            }
        }
    }
}
