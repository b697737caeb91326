/*
 * Holds app-wide UI and session state as plain get/set properties with no logic: a HomeActivity
 * reference, login state, a backend string, theme colors and sizes kept as strings, and two
 * Download objects for product catalogue images. Nothing here validates, parses or defaults a
 * value, so readers must handle strings that were never assigned and are still null.
 */
using SalesApp.Droid.Activities;
using SalesApp.Droid.Utils;

using BelroNex.DownloadRepository;
using SalesApp.Modules.ProductCatalogue;

namespace SalesApp.Droid
{	
	public class SalesAppApplicationState
	{
		public SalesAppApplicationState()
		{ }

		/// <summary>
		/// Storing an activity here keeps it reachable from this object until the property is
		/// reset.
		/// </summary>
		public HomeActivity OldHomeAcitivty { get; set; }

		public LoginState LoginState { get; set; }
		
		public string Backend { get; set; }

		public string GrayButtonFocus { get; set; }
		public string BlueButtonFocus { get; set; }
		
		public string BlueButtonFontColor { get; set; }

		public string ProductCatalogueCategoryTableSelectionColor { get; set; }
		public string ProductCatalogueCategoryTableSelectionFontColor { get; set; }
		public string ProductCatalogueCategoryTableBackgroundColor { get; set; }
		public string ProductCatalogueCategoryTableFontColor { get; set; }
		/// <summary>
		/// A height kept as a string like the colors; no unit or format is checked here.
		/// </summary>
		public string ProductCatalogueCategoryTableRowHeight { get; set; }
		public string ProductCatalogueCategorySeparatorColor { get; set; }
		public string ProductCatalogueCategoryTopSeparatorColor { get; set; }
		public string ProductCatalogueCategoryBottomSeparatorColor { get; set; }

		public string ProductCatalogueCategoryTableLabelShadow { get; set; }
		
		public string ProductCatalogueProductTableSelectionColor { get; set; }
		public string ProductCatalogueProductTableBackgroundColor { get; set; }
		public string ProductCatalogueProductTableRowHeight { get; set; }
		public string ProductCatalogueProductTableFontColor { get; set; }

		public Download ProductCatalogueBackground { get; set; }
		public Download ProductCatalogueHeaderLogo { get; set; }
	}
}
