/// <summary>
/// State relative to login gui stuff
/// </summary>
public enum LoginStates
{
	/// <summary>
	/// Loading is 0, the default state.
	/// </summary>
	Loading,
	Login,
	NewAccount,
	RecoverPassword,
	NagGuest,
}
