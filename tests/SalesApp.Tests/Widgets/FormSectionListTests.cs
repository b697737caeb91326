/*
 * Tests for FormSectionList, which turns a list of InfoSection into FormSection views with one
 * input field per InfoField, all bound to a DocumentRequest. Sections builds a two-section fixture
 * that covers every field kind. The tests check which field type each kind gets, and that edits
 * and SaveAll write into the request and survive a reload from UserData. They also cover the
 * tablet multi-choice rows, clearing an answer through the blank drop-down entry, and fields built
 * from XML attributes before any field is set.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.Graphics;
using Android.Util;
using Android.Widget;
using SalesApp.Droid.Widgets;
using SalesApp.Modules.ProductCatalogue;
using Xunit;

namespace SalesApp.Tests.Widgets
{
	public class FormSectionListTests
	{
		static List<InfoSection> Sections()
		{
			// Values map keys a and b to labels Yes and No; the radio kind saves the label and
			// radio2 saves the key.
			var values = new Dictionary<string, string> { ["a"] = "Yes", ["b"] = "No" };
			return new List<InfoSection>
			{
				new InfoSection { Name = "Contact details", Fields = new List<InfoField>
				{
					new InfoField { Id = "email", Kind = "email", Label = "Email" },
					new InfoField { Id = "name", Kind = "name", Label = "Name" },
					new InfoField { Id = "comment", Kind = "text", Label = "Comment" },
				} },
				new InfoSection { Name = "Extra information", Fields = new List<InfoField>
				{
					new InfoField { Id = "consent", Kind = "consent", Options = new List<string> { "Contact me" } },
					new InfoField { Id = "radio", Kind = "radio", Label = "Radio", Values = values },
					new InfoField { Id = "radio2", Kind = "radio2", Label = "Radio 2", Values = values },
					new InfoField { Id = "multi", Kind = "multi", Label = "Multi", Options = new List<string> { "One", "Two", "Three" } },
					new InfoField { Id = "phone", Kind = "phone", Label = "Phone" },
				} },
			};
		}

		[Fact]
		public void SetSectionsBuildsOneFieldPerInfoFieldByKindAndFieldsSaveIntoTheRequest()
		{
			using (var host = new WidgetHost())
			{
				var request = host.UserData.DocumentRequest;
				var sections = Sections();
				var list = host.Ui(() =>
				{
					var l = new FormSectionList(host.Activity);
					host.Activity.Root.AddView(l);
					l.SetSections(sections, request, new FormEditTextColorModel(Color.Black, Color.White), false);
					return l;
				});

				// One child view per section.
				Assert.Equal(2, list.ChildCount);
				var fields = new List<IInputField>();
				for (int i = 0; i < list.ChildCount; i++)
				{
					var section = Assert.IsType<FormSection>(list.GetChildAt(i));
					Assert.Equal(sections[i].Name, section.FindViewById<TypefaceTextView>(Droid.Resource.Id.Title).Text);
					for (int j = 0; j < section.SectionLayout.ChildCount; j++)
						fields.Add(Assert.IsAssignableFrom<IInputField>(section.SectionLayout.GetChildAt(j)));
				}
				// Expected kinds: email, name, text and phone give FormSingleEditText, consent
				// gives FormCheckBox, radio gives FormComboBox, radio2 gives FormRadioGroup and
				// multi gives FormMultiCheckBox.
				Assert.Equal(new[] { typeof(FormSingleEditText), typeof(FormSingleEditText), typeof(FormSingleEditText), typeof(FormCheckBox),
					typeof(FormComboBox), typeof(FormRadioGroup), typeof(FormMultiCheckBox), typeof(FormSingleEditText) }, fields.Select(f => f.GetType()));
				// Fields keep the InfoField order, flattened across sections.
				Assert.Equal(sections.SelectMany(s => s.Fields), fields.Select(f => f.Field));
				Assert.All(fields, f => Assert.Same(request, f.Request));
				// The consent checkbox takes its text from the field's first option.
				Assert.Equal("Contact me", ((FormCheckBox)fields[3]).Text);
				var radios = ((FormRadioGroup)fields[5]);
				Assert.Equal(new[] { "Yes", "No" }, Enumerable.Range(0, radios.ChildCount).Select(radios.GetChildAt).OfType<RadioButton>().Select(r => r.Text));

				host.Ui(() =>
				{
					((FormSingleEditText)fields[0]).Text = "anna@example.com";
					((FormCheckBox)fields[3]).Checked = true;
					((FormComboBox)fields[4]).OnClick(null, 1);
					// Radio buttons are tagged with the value keys, so clicking b saves b.
					radios.FindViewWithTag("b").PerformClick();
					((FormMultiCheckBox)fields[6]).FindViewById<LinearLayout>(Droid.Resource.Id.CheckBoxesLayout).GetChildAt(0).PerformClick();
				});
				Assert.Equal("anna@example.com", request.GetString("email"));
				// A checked consent is saved as "1", which GetBool later reads as true.
				Assert.Equal("1", request.GetString("consent"));
				Assert.Equal("No", request.GetString("radio"));
				Assert.Equal("b", request.GetString("radio2"));
				// Clicking the first checkbox saves a list holding only "One".
				Assert.Equal(new[] { "One" }, request.GetList<string>("multi"));

				// An untouched text field writes nothing; SaveAll writes the choices again.
				host.Ui(() => list.SaveAll());
				// The untouched name field still has no value after SaveAll.
				Assert.Null(request.GetString("name"));
				Assert.Equal("b", request.GetString("radio2"));
				// The request is stored under its Id.
				Assert.True(host.UserData.Exists<DocumentRequest>(request.Id));
				// Clearing the property makes the next read return a different instance, which
				// still carries the saved answers.
				host.UserData.DocumentRequest = null;
				var reloaded = host.UserData.DocumentRequest;
				Assert.NotSame(request, reloaded);
				Assert.Equal("anna@example.com", reloaded.GetString("email"));
				Assert.True(reloaded.GetBool("consent"));
				Assert.Equal("b", reloaded.GetString("radio2"));
			}
		}

		[Fact]
		public void OnATabletAMultiChoiceShowsEveryOptionTwoPerRow()
		{
			using (var host = new WidgetHost())
			{
				var request = host.UserData.DocumentRequest;
				foreach (var count in new[] { 2, 3, 4 })
				{
					// Rows expected are (count + 1) / 2: 2 options give 1 row, 3 give 2, and 4
					// give 2.
					var options = Enumerable.Range(1, count).Select(i => "Option " + i).ToList();
					// Each count uses its own field id, so answers from earlier rounds do not mix
					// in the shared request.
					var sections = new List<InfoSection> { new InfoSection { Name = "Interest", Fields = new List<InfoField>
						{ new InfoField { Id = "multi" + count, Kind = "multi", Label = "Multi", Options = options } } } };
					var multi = host.Ui(() =>
					{
						var l = new FormSectionList(host.Activity);
						host.Activity.Root.AddView(l);
						l.SetSections(sections, request, new FormEditTextColorModel(Color.Black, Color.White), true);
						return (FormMultiCheckBox)((FormSection)l.GetChildAt(0)).SectionLayout.GetChildAt(0);
					});
					var grid = multi.FindViewById<LinearLayout>(Droid.Resource.Id.CheckBoxesLayout);
					var rows = Enumerable.Range(0, grid.ChildCount).Select(i => (LinearLayout)grid.GetChildAt(i)).ToList();
					Assert.Equal((count + 1) / 2, rows.Count);
					var shown = rows.SelectMany(r => Enumerable.Range(0, r.ChildCount).Select(r.GetChildAt)).Cast<TypefaceCheckBox>().ToList();
					Assert.Equal(options, shown.Select(c => c.Text));

					// Clicking the last option saves a list with just that option.
					host.Ui(() => shown.Last().PerformClick());
					Assert.Equal(new[] { options.Last() }, request.GetList<string>("multi" + count));
				}
			}
		}

		[Fact]
		public void PickingTheBlankEntryOfADropDownClearsItsSavedAnswer()
		{
			using (var host = new WidgetHost())
			{
				var request = host.UserData.DocumentRequest;
				// A saved answer is set first; the drop-down must show it when built.
				request.Set("radio", "No");
				var sections = new List<InfoSection> { new InfoSection { Name = "Extra information", Fields = new List<InfoField>
					{ new InfoField { Id = "radio", Kind = "radio", Label = "Radio", Values = new Dictionary<string, string> { ["a"] = "Yes", ["b"] = "No" } } } } };
				var combo = host.Ui(() =>
				{
					var l = new FormSectionList(host.Activity);
					host.Activity.Root.AddView(l);
					l.SetSections(sections, request, new FormEditTextColorModel(Color.Black, Color.White), false);
					return (FormComboBox)((FormSection)l.GetChildAt(0)).SectionLayout.GetChildAt(0);
				});
				Assert.Equal("No", combo.Text.Text);
				// The items are the value labels plus a blank entry at index 2.
				Assert.Equal(new[] { "Yes", "No", "" }, combo.Items);

				// Choosing the blank entry saves an empty string rather than removing the answer,
				// and this still holds after a reload.
				host.Ui(() => combo.OnClick(null, 2));
				Assert.Equal("", combo.Text.Text);
				Assert.Equal("", request.GetString("radio"));
				host.UserData.DocumentRequest = null;
				Assert.Equal("", host.UserData.DocumentRequest.GetString("radio"));
			}
		}

		[Fact]
		public void FormFieldsBuiltByTheInflaterBeforeTheirFieldIsSetAreCreated()
		{
			using (var host = new WidgetHost())
			{
				// Builds an attribute set from an XML element that names the widget class, as the
				// inflater would.
				IAttributeSet Attrs(string name) => new XmlAttributeSet(XElement.Parse("<SalesApp.Droid.Widgets." + name
					+ " xmlns:android=\"http://schemas.android.com/apk/res/android\" android:layout_width=\"match_parent\" android:layout_height=\"wrap_content\" />"));
				var fields = host.Ui(() => new Android.Views.View[]
				{
					new FormSingleEditText(host.Activity, Attrs("FormSingleEditText")),
					new FormComboBox(host.Activity, Attrs("FormComboBox")),
					new FormMultiCheckBox(host.Activity, Attrs("FormMultiCheckBox")),
				});
				// Right after construction no InfoField is set.
				Assert.All(fields, f => Assert.Null(((IInputField)f).Field));
				// Once attached, the combo box's text and the multi checkbox layout must exist
				// even though no field was ever set.
				host.Ui(() => { foreach (var f in fields) host.Activity.Root.AddView(f); });
				Assert.NotNull(((FormComboBox)fields[1]).Text);
				Assert.NotNull(fields[2].FindViewById<LinearLayout>(Droid.Resource.Id.CheckBoxesLayout));
			}
		}
	}
}
