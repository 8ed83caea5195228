using System;

namespace PrideZa.License
{
	/// <summary>
	/// Raised after a sign-in of the licence user.
	/// </summary>
	public class SignInEventArgs : EventArgs
	{
	}
}
