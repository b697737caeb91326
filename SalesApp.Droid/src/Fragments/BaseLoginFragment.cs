using System;
using Android.Graphics;

namespace SalesApp.Droid.Fragments
{
	/// <summary>
	/// Base of the tablet and phone login screens.
	/// </summary>
	public class BaseLoginFragment : BaseFragment
	{
		protected Color backgroundButtonPopUpColor;
		protected Color fontButtonPopUpColor;

		/// <summary>
		/// Called once the fragment's activity is created, so LoginActivity can go on.
		/// </summary>
		public Action OnCreateActivityCalled { get; set; }

		protected AppData AppData
		{
			get { return SalesAppApplication.AppData; }
		}

		/// <summary>
		/// The popup buttons take the colours every other popup button uses.
		/// </summary>
		protected void InitializeWithColors()
		{
			backgroundButtonPopUpColor = Color.ParseColor(SalesAppApplication.State.ProductCatalogueCategoryTableSelectionFontColor);
			fontButtonPopUpColor = Color.ParseColor(SalesAppApplication.State.BlueButtonFontColor);
		}
	}
}
