/*
 * Stacks form sections vertically, builds them from a list of section descriptions and saves their
 * answers. SaveAll asks every input widget in every section to write its pending value into the
 * request, and Save then persists the request. The persisted request holds the latest answers only
 * if SaveAll runs before Save.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using SalesApp.Modules.ProductCatalogue;

namespace SalesApp.Droid.Widgets
{
    public class FormSectionList : LinearLayout
	{
		/// <summary>
		/// Holds only the most recently created section.
		/// </summary>
		FormSection formSection;
	    DocumentRequest documentRequest;

		public event EventHandler<FormSingleEditText> AddedEmailEditText = delegate { };
	    public event EventHandler<FormSingleEditText> SaveRequest = delegate { };

		public FormSectionList (Context context) : base(context)
		{
			Initialize();
		}

		public FormSectionList (Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Initialize();
		}

		public FormSectionList (Context context, IAttributeSet attrs, int defstyle) : base(context, attrs, defstyle)
		{
			Initialize();
		}

		public FormSectionList (IntPtr javaReference, JniHandleOwnership handle) : base(javaReference, handle)
		{
			Initialize();
		}

		/// <summary>
		/// Appends sections without removing earlier ones, and keeps the request for Save.
		/// </summary>
		public void SetSections (List<InfoSection> sectionList, DocumentRequest documentRequest, FormEditTextColorModel editTextColorModel, bool isTablet)
		{
		    this.documentRequest = documentRequest;
			foreach (var infoSection in sectionList) 
			{
				formSection = new FormSection(Context);
				formSection.AddedEmailEditText += AddedEmailEditTextHandler;
				formSection.DrawSection(infoSection, documentRequest, editTextColorModel, isTablet);
				AddView(formSection);
			}			
		}

        public void SaveAll()
        {
            // Starts at ChildCount, where GetChildAt returns null and the type test skips it, then
            // walks down to index 0.
            for (var i = ChildCount; i >= 0; i--)
            {
                var child = GetChildAt(i);

                if (child is FormSection)
                {
                    var section = child as FormSection;

                    for (var j = 0; j < section.SectionLayout.ChildCount; j++)
                    {
                        var subChild = section.SectionLayout.GetChildAt(j);
                        
                        // Only direct children of a section's SectionLayout that implement
                        // IInputField are saved.
                        if (subChild is IInputField)
                        {
                            ( subChild as IInputField).Save(); 
                        }
                    }
                }
            }
            
        }

        public void Save()
        {
            // Throws if SetSections has not run, since the request is set only there.
            documentRequest.Save();
        }

		private void AddedEmailEditTextHandler (object sender, FormSingleEditText emailEditText)
		{
			// Re-raises the section's event with this list as the sender.
			if (AddedEmailEditText != null) {
				AddedEmailEditText (this, emailEditText);
			}
		}

		private void Initialize()
		{
            Orientation = Orientation.Vertical;
		}
	}
}
