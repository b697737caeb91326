using System;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;
using SalesApp.Modules.ProductCatalogue;

namespace SalesApp.Droid.Widgets
{
    /// <summary>
    /// Consent field: one check box whose text is the field's only option. Every change is
    /// written into the request as "1" or "0".
    /// </summary>
    public class FormCheckBox : TypefaceCheckBox, IInputField
    {
        public FormCheckBox(Context ctx, DocumentRequest request, InfoField infoField, Color tint) : base(ctx)
        {
            Request = request;
            Field = infoField;
            Text = Field.Options[0];
            SetTextColor(Color.Black);
            SetTextSize(ComplexUnitType.Px, Context.Resources.GetDimension(Resource.Dimension.formElementsFontSize));
            SetDrawableColor(tint);
            // Loaded before the handler is attached, so showing the stored answer saves nothing.
            Checked = Request.GetBool(Field.Id);
            CheckedChange += OnCheckedChange;
        }

        public InfoField Field { get; set; }
        public DocumentRequest Request { get; set; }

        public void Save()
        {
            Request.Set(Field.Id, Checked);
        }

        private void OnCheckedChange(object sender, CheckedChangeEventArgs e)
        {
            Save();
        }
    }
}
