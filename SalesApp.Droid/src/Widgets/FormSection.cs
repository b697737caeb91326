/*
 * Renders one form section: a title and a column of input widgets, one per field, each chosen by
 * the field's kind. DrawSection fills the inflated layout. ForField builds each widget with the
 * shared request, so the widget loads and saves its own answer. E-mail fields are announced
 * through AddedEmailEditText as they are built, before they are added to the layout.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using SalesApp.Modules.ProductCatalogue;
using Color = Android.Graphics.Color;

namespace SalesApp.Droid.Widgets
{
    using View = Android.Views.View;
    public class FormSection: LinearLayout
	{
        /// <summary>
        /// Starts with an empty delegate, so raising it never finds it null.
        /// </summary>
        public event EventHandler<FormSingleEditText> AddedEmailEditText = delegate {};

		protected View viewContainer;
		private TypefaceTextView titleTextView;
        private LinearLayout sectionLayout;

		public FormSection (Context context) : base(context)
		{
			Initialize();
		}

		public FormSection (Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Initialize();
		}

		public FormSection (Context context, IAttributeSet attrs, int defstyle) : base(context, attrs, defstyle)
		{
			Initialize();
		}

		public FormSection (IntPtr javaReference, JniHandleOwnership handle) : base(javaReference, handle)
		{
			Initialize();
		}

        public LinearLayout SectionLayout
        {
            get { return sectionLayout; }
        }

        /// <summary>
        /// Appends one widget per field, so drawing the same section twice shows its fields twice.
        /// </summary>
        public void DrawSection(InfoSection section, DocumentRequest documentRequest, FormEditTextColorModel editTextColorModel, bool isTablet)
		{
			titleTextView.Text = section.Name;

		    // One parameter set, full width with a bottom margin, is shared by every field view.
		    var layoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
		    layoutParams.BottomMargin = Convert.ToInt32(Context.Resources.GetDimension(Resource.Dimension.elementListMargin));
		    foreach (var infoField in section.Fields)
		    {
		        var formField = ForField(documentRequest, infoField, editTextColorModel, isTablet);
		        // Sets Request again through IInputField; the constructors have already received
		        // the same request.
		        formField.Request = documentRequest;
		        sectionLayout.AddView(formField as View, layoutParams);
            }
        }

		private void Initialize()
		{
			LayoutInflater inflater = (LayoutInflater) Context.GetSystemService (Context.LayoutInflaterService);
			// A wrapper of an existing Java view already holds the layout.
			viewContainer = ChildCount == 0 ? inflater.Inflate(Resource.Layout.FormSection, this) : this;

            titleTextView = viewContainer.FindViewById<TypefaceTextView>(Resource.Id.Title);
            sectionLayout = viewContainer.FindViewById<LinearLayout>(Resource.Id.SectionLayout);

        }

		private IInputField ForField (DocumentRequest documentRequest, InfoField field, FormEditTextColorModel editTextColorModel, bool isTablet)
		    {
                IInputField formField = null;


                // Defaults to the zero colour and takes the HealthSocial colour only for the
                // HealthCare topic; it is passed to the consent, radio2 and multi widgets.
                var social = new Color();
                if (SalesAppApplication.AppData.ActiveUserData.ActiveTopic.Name.Equals("HealthCare"))
                    social = Context.Resources.GetColor(Resource.Color.HealthSocial);


                switch (field.Kind)
            {
                case "email":
                    var emailFormEditText = new FormSingleEditText(Context, documentRequest, field, editTextColorModel, true);
                    // Lets listeners up the chain receive each e-mail box as soon as it is built.
                    if (AddedEmailEditText != null)
                    {
                        AddedEmailEditText(this, emailFormEditText);
                    }
                    formField = emailFormEditText;
                    break;
                case "name":
                    formField = new FormSingleEditText (Context, documentRequest, field, editTextColorModel, false);
                    break;
                case "string":
                    formField = new FormSingleEditText(Context, documentRequest, field, editTextColorModel, false);
                    break;
                case "text":
                    var editText = new FormSingleEditText (Context, documentRequest, field, editTextColorModel, false);
                    // The text kind is a five-line box with text starting at the top left, unlike
                    // the single-line string and name kinds.
                    editText.SetSingleLine (false);
                    editText.SetLines (5);
                    editText.Gravity = GravityFlags.Top | GravityFlags.Left;
                    
                    formField = editText;
                    break;
                case "consent":
                    formField = new FormCheckBox (Context, documentRequest, field, social);
                    break;
                case "radio":
                    formField = new FormComboBox (Context, documentRequest, field, editTextColorModel);
                    break;
                case "radio2":
                    formField = new FormRadioGroup(Context, documentRequest, field, editTextColorModel, social);
                    break;
                
                case "language":
                    // Overwrites the field's Values with the account's languages before the combo
                    // box is built, because the combo box reads Values when it sets its entries.
                    field.Values = SalesAppApplication.AppData.App.Account.Languages;
                    formField = new FormComboBox (Context, documentRequest, field, editTextColorModel);
                    break;
                case "multi":
                    formField = new FormMultiCheckBox(Context, documentRequest, field, editTextColorModel, social, isTablet);
                break;

                // Any other kind, and a null kind, gets a plain single-line text box.
                default:
                    formField = new FormSingleEditText (Context, documentRequest, field, editTextColorModel, false);
                    break;
            }

            // Sets Field again, after any change the language case made to it.
            formField.Field = field;
            return formField;
		}
	}
}
