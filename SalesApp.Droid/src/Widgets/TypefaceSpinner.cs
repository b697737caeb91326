/*
 * Acts as a spinner built from a layout. Tapping its content area opens an alert dialog listing
 * the string items, and picking one writes it into the text view and raises SelectedItem. Items
 * must be set through Items or SetAdapter before the first tap, because the dialog adapter is
 * built from the current array on each tap. The control itself is the dialog's click listener, so
 * OnClick receives the chosen index.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Android.App;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Content.Res;
using SalesApp.Droid.Adapters;
using SalesApp.Droid.Widgets.Interfaces;

namespace SalesApp.Droid.Widgets
{
    using View = Android.Views.View;
    public class TypefaceSpinner : LinearLayout, IFontColorable, IBackgroundColorable, IDialogInterfaceOnClickListener
    {
        private string[] items;
        private readonly Context context;
        private View viewContainer;

        public event EventHandler<string> SelectedItem = delegate { };

        public TypefaceSpinner(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            this.context = context;
            Initialize();
        }

        public TypefaceSpinner(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            this.context = context;
            Initialize();
        }

        public TypefaceSpinner(IntPtr ptr, Android.Runtime.JniHandleOwnership handleOnwerShip) : base(ptr, handleOnwerShip)
        {
        }

        public string[] Items
        {
            get
            {
                return items;
            }

            set
            {
                items = value;
            }
        }

        /// <summary>
        /// Looked up by id on each access, so it works only after Initialize has inflated the
        /// layout.
        /// </summary>
        public TextView Text { get { return FindViewById<TextView>(Resource.Id.CRTypefaceSpinnerText); } }
        public Action<string> OnItemSelectionChange { get; set; }

        protected RelativeLayout Content { get { return FindViewById<RelativeLayout>(Resource.Id.CRTypefaceSpinnerContent); } }
        public string Hint { set { this.Text.Hint = value; } }

        public void SetAdapter(string[] items)
        {
            this.items = items;
        }

        /// <summary>
        /// Keeps only the values, in the dictionary's enumeration order; the keys are dropped.
        /// </summary>
        public void SetAdapter(Dictionary<string, string> dictionary)
        {
            items = new string[dictionary.Count];
            dictionary.Values.CopyTo(items, 0);
        }

        public void SetFontColor(Android.Graphics.Color color)
        {
            Text.SetTextColor(color);
        }

        public void SetBackgroundColor(Android.Graphics.Color color)
        {
            // The content's background must be a GradientDrawable. It is recolored and then also
            // set as this layout's background.
            var background = (Android.Graphics.Drawables.GradientDrawable)Content.Background;
            background.SetColor(color.ToArgb());
            SetBackgroundDrawable(background);
        }

        private void Initialize()
        {
            var layoutInflater = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
            viewContainer = layoutInflater.Inflate(Resource.Layout.CRTypefaceSpinnerLayout, this);
            Content.Click += OnSpinnerClick;
        }

        private void OnSpinnerClick(object sender, EventArgs e)
        {
            var builder = new AlertDialog.Builder(this.context);
            var spinnerAdapter = new SpinnerAdapter(this.context, this.items);
            builder.SetAdapter(spinnerAdapter, this);
            var alert = builder.Create();
            alert.Show();
        }

        public void OnClick(IDialogInterface dialog, int which)
        {
            // which is the tapped row; for example, 0 selects the first entry of items.
            Text.Text = this.items[which];
            // The dialog, not this control, is passed as the sender.
            if (SelectedItem != null)
                SelectedItem(dialog, this.items[which]);
        }
    }
}
