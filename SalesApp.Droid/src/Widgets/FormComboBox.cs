using System;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using SalesApp.Modules.ProductCatalogue;

namespace SalesApp.Droid.Widgets
{
    using View = Android.Views.View;
    /// <summary>
    /// Drop-down input bound to one field of a document request; the chosen entry is written back
    /// under the field's id.
    /// </summary>
    public class FormComboBox : TypefaceSpinner, IInputField
    {
        private string selectedValue;
        private bool allowEmpty;

        /// <summary>
        /// Only this constructor sets Request and Field; the other constructors call Initialize
        /// with Field unset, which then leaves the hint and the entries unset.
        /// </summary>
        public FormComboBox(Context ctx, DocumentRequest request, InfoField infoField, FormEditTextColorModel colorModel, bool allowEmpty = true)
            : base(ctx, null)
        {
            this.allowEmpty = allowEmpty;
            Request = request;
            Field = infoField; 
            Initialize(colorModel);
        }

        public FormComboBox(Context context, IAttributeSet attrs) : base(context, attrs) 
        {
            Initialize();
        }

        public FormComboBox(Context context, IAttributeSet attrs, int defstyle) : base(context, attrs, defstyle)
        {
            Initialize();
        }

        public FormComboBox(IntPtr javaReference, Android.Runtime.JniHandleOwnership handle) : base(javaReference, handle)
        {
            Initialize();
        }

        public InfoField Field { get; set; }
        public DocumentRequest Request { get; set; }

        void OnItemSelected(object sender, string item) {

            // Stores the matched display text, not the dictionary key; the appended blank entry
            // is stored as it is, which clears the answer.
            selectedValue = item == string.Empty ? item : Field.Values.FirstOrDefault(x => x.Value == item).Value;
            Save();
        }

        private void Initialize(FormEditTextColorModel colorModel=null) {
            
            if (Field != null)
                Hint = Field.Label;
            SelectedItem += OnItemSelected;
            SetDataSource();

            if (colorModel != null)
            {
                SetFontColor(colorModel.FontColor);
                ((View)this).SetBackgroundColor(colorModel.BackgroundColor);
                Text.SetHintTextColor(colorModel.FontColor);
            }
        }

        /// <summary>
        /// A null Field or Field.Values leaves the spinner with no adapter and no preset text.
        /// </summary>
        private void SetDataSource() {
	
		    if (Field != null && Field.Values != null) {
			    var list = Field.Values.Values.ToList();

			    if (allowEmpty) {
				    // The blank entry goes last, so clearing the answer is possible without it
				    // becoming the first choice.
				    list.Add(string.Empty);
			    }
			    
                SetAdapter(list.ToArray());				
			    object metaPairValue;
			    // A stored value is shown as text only when it is a string; other stored types
			    // leave the spinner blank.
			    if (Request.Meta.TryGetValue(Field.Id, out metaPairValue)) {
				    string v = metaPairValue as string;

				    if (v != null) {
					    Text.Text = v;
				    }
			    }
		    }
	    }

	    /// <summary>
	    /// Nothing is written until the user picks an item, so opening and leaving the form keeps
	    /// the stored value unchanged.
	    /// </summary>
	    public void Save () {
		    if (selectedValue != null) {
			    Request.Set (Field.Id, selectedValue, true);
		    }
	    }
    }

    /// <summary>
    /// Colours shared by the form widgets; the parameterless constructor leaves both colours at
    /// their default value.
    /// </summary>
    public class FormEditTextColorModel
    {
        public FormEditTextColorModel()
        {
            
        }

        public FormEditTextColorModel(Color fontColor, Color backgroundColor)
        {
            FontColor = fontColor;
            BackgroundColor = backgroundColor;
        }

        public Color FontColor { get; set; }
        public Color BackgroundColor { get; set; }
    }
}
