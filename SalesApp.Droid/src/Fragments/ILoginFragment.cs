using System;

namespace SalesApp.Droid.Fragments
{
	/// <summary>
	/// What LoginActivity asks of the tablet and phone login screens.
	/// </summary>
	public interface ILoginFragment
	{
		Action<LoginArgs> OnLoginClick { get; set; }
		Action<User> OnRegisterClick { get; set; }

		void ShowStateDiscover();
		void ShowStateDiscoverFullLogin();
		void ShowStateRegister();
		void ShowStateLogin();

		void EnableUI();
		void DisableUI();
		void HideAllPopups();

		void ShowLoading();
		void HideLoading();
		void RefreshProgress(int progress);
	}
}
