using System;

namespace SalesApp.Droid.Fragments
{
	/// <summary>
	/// What a sign-in click carries. A click fills either Email or Password, never both.
	/// </summary>
	public class LoginArgs : EventArgs
	{
		public string Email { get; set; }
		public string Password { get; set; }
		public string Organization { get; set; }
	}
}
