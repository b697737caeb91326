/*
 * Shows one text answer as a single-line edit box that loads its text from the request and writes
 * every edit back to it. The e-mail flag switches the keyboard to e-mail input, and the colour
 * model restyles the text, the hint and the background.
 */
using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Widget;
using SalesApp.Modules.ProductCatalogue;

namespace SalesApp.Droid.Widgets
{
    public class FormSingleEditText : TypefaceEditText, IInputField
	{
		/// <summary>
		/// Set only by the first constructor; inflated or wrapped boxes are never e-mail boxes.
		/// </summary>
		bool isEmail = false;
		/// <summary>
		/// Null until the first edit, so Save writes nothing for a box the user never changed.
		/// </summary>
		string saveText;

		public FormSingleEditText (Context ctx, DocumentRequest request, InfoField infoField, FormEditTextColorModel colorModel, bool isEmail) : base(ctx)
		{
			Request = request;
			Field = infoField;
			this.isEmail = isEmail;
			Initialize (colorModel);
		}

		public FormSingleEditText (Context context, IAttributeSet attrs) : base(context, attrs) 
		{
			Initialize();
		}

		public FormSingleEditText (Context context, IAttributeSet attrs, int defstyle) : base(context, attrs, defstyle)
		{
			Initialize();
		}

		public FormSingleEditText (IntPtr javaReference, JniHandleOwnership handle) : base(javaReference, handle)
		{
			Initialize();
		}

		public InfoField Field { get; set; }
		public DocumentRequest Request { get; set; }

		public void Save ()
		{
            if (saveText != null)
            {
                Request.Set(Field.Id, saveText, true);
            }
		}
        private void Initialize(FormEditTextColorModel colorModel=null)
		{
		    if (isEmail)
		    {
                // Replaces the whole input type with e-mail text.
                InputType = InputTypes.ClassText | InputTypes.TextVariationEmailAddress;
		    }
            // The default faded hint colour is replaced below when a colour model is given.
            SetHintTextColor(Context.Resources.GetColor(Resource.Color.fadedBlack));
            SetSingleLine();
            SetLines(1);

            int paddingLeft = Convert.ToInt32(Context.Resources.GetDimension(Resource.Dimension.componentHorizontalPadding));
            int paddingTopBottom = Convert.ToInt32(Context.Resources.GetDimension(Resource.Dimension.componentVerticalPadding));
            SetPadding(paddingLeft, paddingTopBottom, paddingLeft, paddingTopBottom);

            SetTextSize(ComplexUnitType.Px, Context.Resources.GetDimension(Resource.Dimension.formElementsFontSize));
		    if (colorModel != null)
		    {
		        SetTextColor(colorModel.FontColor);
		        SetHintTextColor(colorModel.FontColor);
                var shape = new GradientDrawable();
                shape.SetShape(ShapeType.Rectangle);
                shape.SetColor(colorModel.BackgroundColor);
                // The corner radius reuses the border width dimension, giving a rounded rectangle
                // filled with the background colour.
                shape.SetCornerRadius(Context.Resources.GetDimension(Resource.Dimension.borderWidth));
                SetBackgroundDrawable(shape);
		    }

		    // Built by the inflater or from a Java handle, the view has no Field yet.
		    if (Field != null) {
			    Hint = Field.Label;
			    // The stored text is loaded before AfterTextChanged is attached, so loading it
			    // does not trigger a save.
			    Text = Request.GetString (Field.Id);
		    }

			AfterTextChanged += OnAfterTextChanged;
		}

        private void OnAfterTextChanged(object sender, AfterTextChangedEventArgs args)
        {
            // Every edit, even one that leaves the text empty, is written to the request at once.
            saveText = Text;
            Save();
        }
    }
}
