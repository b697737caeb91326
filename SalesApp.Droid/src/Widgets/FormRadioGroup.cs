using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using SalesApp.Modules.ProductCatalogue;

namespace SalesApp.Droid.Widgets
{
    /// <summary>
    /// Single-choice field shown as radio buttons, one per entry of Field.Values. The key of the
    /// chosen entry is written into the request under the field's id.
    /// </summary>
    public class FormRadioGroup : RadioGroup, IInputField
    {
        public FormRadioGroup(Context ctx, DocumentRequest request, InfoField infoField, FormEditTextColorModel colorModel, Color tint) : base(ctx)
        {
            Request = request;
            Field = infoField;
            Orientation = Orientation.Vertical;

            if (!string.IsNullOrEmpty(Field.Label))
            {
                var title = new TypefaceTextView(Context);
                title.Text = Field.Label;
                title.SetFontColor(colorModel.FontColor);
                title.SetTextSize(ComplexUnitType.Px, Context.Resources.GetDimension(Resource.Dimension.formElementsFontSize));
                AddView(title);
            }

            var stored = Request.GetString(Field.Id);
            foreach (var entry in Field.Values)
            {
                var radioButton = new FormRadioButton(Context);
                radioButton.Text = entry.Value;
                radioButton.Tag = entry.Key;
                radioButton.SetFontColor(colorModel.FontColor);
                radioButton.SetDrawableColor(tint);
                radioButton.SetTextSize(ComplexUnitType.Px, Context.Resources.GetDimension(Resource.Dimension.formElementsFontSize));
                // Checked before it joins the group, so the group takes it as its choice.
                radioButton.Checked = entry.Key == stored;
                AddView(radioButton, new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent));
            }
            CheckedChange += OnCheckedChange;
        }

        public InfoField Field { get; set; }
        public DocumentRequest Request { get; set; }

        /// <summary>
        /// Nothing is written while no button is checked.
        /// </summary>
        public void Save()
        {
            var radioButton = FindViewById<RadioButton>(CheckedRadioButtonId);
            if (radioButton != null)
            {
                Request.Set(Field.Id, radioButton.Tag.ToString(), true);
            }
        }

        private void OnCheckedChange(object sender, CheckedChangeEventArgs e)
        {
            Save();
        }
    }
}
