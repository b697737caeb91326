namespace SalesApp.Droid
{
	/// <summary>
	/// The step the login screen is in. None is the default of a fresh application state.
	/// </summary>
	public enum LoginState
	{
		None,
		Discover,
		Register,
		Login
	}
}
