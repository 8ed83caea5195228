/*
 * Exception whose message is always the fixed text "Sign in was canceled."
 */
using System;

namespace PrideZa.License
{
	public class SignInCanceledException : Exception
	{
		public SignInCanceledException() : base("Sign in was canceled.") { }
	}
}
