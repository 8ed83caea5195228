using System;

namespace PrideZa.License
{
	/// <summary>
	/// Raised around a sign-out of the licence user.
	/// </summary>
	public class SignOutEventArgs : EventArgs
	{
	}
}
