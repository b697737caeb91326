/*
 * Builds a labelled set of checkboxes, one per option of the field, plus an optional free-text
 * box, and keeps the field's stored list of strings in step with them. Initialize inflates the
 * layout, places the boxes one per row (or two per row on tablets), attaches the handlers and then
 * calls Update, which loads the stored list back into the boxes and the text box. Each checkbox
 * change edits the list read from the request and saves it at once. Free text is collected on
 * every edit but written only when the text box loses focus or Save is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using SalesApp.Modules.ProductCatalogue;

namespace SalesApp.Droid.Widgets
{
	using View = Android.Views.View;
	public class FormMultiCheckBox : LinearLayout, IInputField
	{
		/// <summary>
		/// Holds the boxes in option order, so Update can reach each box by its option's position
		/// in Field.Options.
		/// </summary>
		private IList<TypefaceCheckBox> checkBoxes;
		private View viewContainer;
		private LinearLayout gridView;
		private TypefaceTextView titleTextView;
		private OtherEditText otherEditText;
		/// <summary>
		/// The last answer built by a handler; Save writes it only when it is not null.
		/// </summary>
		private IList<string> values;
		private Color checkBoxColor;
		/// <summary>
		/// Only the second constructor sets this and checkBoxColor; the other constructors leave it
		/// false, which gives one checkbox per row.
		/// </summary>
		private bool isTablet;

		public FormMultiCheckBox (Context ctx, DocumentRequest request, InfoField infoField, FormEditTextColorModel colorModel) : base(ctx)
		{
			Request = request;
			Field = infoField;
			Initialize(colorModel);
		}


		public FormMultiCheckBox(Context ctx, DocumentRequest request, InfoField infoField, FormEditTextColorModel colorModel, Color checkBoxColor, bool isTablet) : base(ctx)
		{
			Request = request;
			Field = infoField;
			this.checkBoxColor = checkBoxColor;
			this.isTablet = isTablet;
			Initialize(colorModel);
		}

		public FormMultiCheckBox (Context context, IAttributeSet attrs) : base(context, attrs) 
		{
			Initialize();
		}

		public FormMultiCheckBox (Context context, IAttributeSet attrs, int defstyle) : base(context, attrs, defstyle)
		{
			Initialize();
		}

		public FormMultiCheckBox (IntPtr javaReference, Android.Runtime.JniHandleOwnership handle) : base(javaReference, handle)
		{
			Initialize();
		}

		public InfoField Field { get; set; }
		public DocumentRequest Request { get; set; }

        public void Save() {	
		    if (values != null) {
			    Request.Set (Field.Id, values, true);
			}
        }

		private void Initialize (FormEditTextColorModel colorModel=null)
		{
			LayoutInflater inflater = (LayoutInflater) Context.GetSystemService (Context.LayoutInflaterService);
			viewContainer = inflater.Inflate(Resource.Layout.FormMultiCheckBox, this);

			titleTextView = viewContainer.FindViewById<TypefaceTextView>(Resource.Id.Title);
			gridView = viewContainer.FindViewById<LinearLayout> (Resource.Id.CheckBoxesLayout);

			// Makes the checkbox container wrap its content; this relies on the layout parameters
			// that the inflated layout gives it.
			gridView.LayoutParameters.Height = LinearLayout.LayoutParams.WrapContent;

			// Built by the inflater or from a Java handle, the view has no Field yet: only its layout exists.
			if (Field == null) {
				return;
			}

			if (string.IsNullOrEmpty (Field.Label)) {
				titleTextView.Visibility = ViewStates.Gone;
			} else {
				titleTextView.Text = Field.Label;
			}

			checkBoxes = new List<TypefaceCheckBox> ();

			var horizontalCheckboxesLayout = new LinearLayout (Context) {Orientation = Orientation.Horizontal};
			for (var i = 0; i < Field.Options.Count; i++) {
				// On tablets checkboxes go two per row; a row is flushed before every even index
				// after the first. With 5 options rows are [0,1], [2,3], then [4] added after the
				// loop; with 4 options [0,1], then [2,3] added after the loop.
				if (isTablet && i % 2 == 0 && i != 0)
				{
				    gridView.AddView(horizontalCheckboxesLayout);
                    horizontalCheckboxesLayout = new LinearLayout (Context) { Orientation = Orientation.Horizontal };
				}

				var labelText = Field.Options [i];
                
				var checkBoxWidget = new TypefaceCheckBox (Context);
				checkBoxWidget.Text = labelText;
                checkBoxWidget.SetTextColor(Color.Black);
                checkBoxWidget.SetTextSize(ComplexUnitType.Px, Context.Resources.GetDimension(Resource.Dimension.formElementsFontSize));
                checkBoxWidget.CheckedChange += CheckBoxCheckedChange;

                // Zero width with weight 0.5 lets the two boxes in a tablet row split its width
                // equally.
                checkBoxWidget.LayoutParameters = new TableLayout.LayoutParams(0, LayoutParams.WrapContent, 0.5f);
                checkBoxWidget.SetDrawableColor(checkBoxColor);

				checkBoxes.Add (checkBoxWidget);
			    if (!isTablet)
			    {
                    gridView.AddView(checkBoxWidget);
			    }
			    else
			    {
                    horizontalCheckboxesLayout.AddView(checkBoxWidget);
			    }
			}

            // The loop leaves the last row unadded, whether it holds one checkbox or two.
            if (Field.Options.Count != 0 && isTablet)
            {
                gridView.AddView(horizontalCheckboxesLayout); // last list with content
            }

            // Vertical, so the free-text box added below stacks under the inflated title and
            // checkboxes.
            Orientation = Orientation.Vertical;

			if (Field.IncludeOther) {
				otherEditText = new OtherEditText(Context, colorModel: colorModel);
                AddView(otherEditText);
			    otherEditText.SetTextSize(ComplexUnitType.Px, Context.Resources.GetDimension(Resource.Dimension.formElementsFontSize));
                // OtherEditText starts hidden, so it must be shown here.
                otherEditText.Visibility = ViewStates.Visible;
				otherEditText.TextChanged += OtherEditTextTextChange;
				otherEditText.FocusChange += OtherEditTextFocusChange;
				if (colorModel != null)
				{
				    otherEditText.SetHintTextColor(colorModel.FontColor);
				}
			}

			// Runs after the handlers are attached, so checking a box here raises CheckedChange
			// and saves the list again.
			Update ();
		}

		void OtherEditTextTextChange(object sender, TextChangedEventArgs e)
		{
			// Keeps only the stored entries that are options and appends the current text; nothing
			// is saved until focus leaves the box.
			values = Request.GetList<string>(Field.Id).Where(f => Field.Options.Contains(f)).ToList();
			values.Add(otherEditText.Text);
		}

		void OtherEditTextFocusChange(object sender, View.FocusChangeEventArgs args)
		{
			if (!args.HasFocus) {
				values = Request.GetList<string>(Field.Id).Where(f => Field.Options.Contains(f)).ToList();
				values.Add(otherEditText.Text);
				Save();
			}
		}

		void CheckBoxCheckedChange (object sender, CompoundButton.CheckedChangeEventArgs e)
		{
			// Starts from the stored list, so entries that match no option, such as earlier free
			// text, stay in it.
			values = Request.GetList<string>(Field.Id);
			var label = ((CheckBox)sender).Text;
			if (!e.IsChecked)
			{
				values.Remove(label);
			} 
			else if (!values.Contains(label))
			{
				values.Add(label);
			}
			Save ();
		}

		void Update ()
		{
			values = Request.GetList<string>(Field.Id);
			// Stored entries that match no option are treated as free text. With options [A, B]
			// and stored [A, X], A is checked, B is unchecked and the box shows X; several such
			// entries show as "X, Y".
			var other = values.Where(s => !Field.Options.Contains(s));

			var index = 0;
			foreach (var option in Field.Options) {
				checkBoxes [index].Checked = values.Contains (option);
				index++;
			}

			if (otherEditText != null) {
				otherEditText.Text = string.Join (", ", other);
			}
		}
	}
}
