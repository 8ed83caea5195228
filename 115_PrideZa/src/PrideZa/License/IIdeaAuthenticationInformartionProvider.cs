/*
 * Exposes whether a user is authenticated, their name, id, lease expiry and a token, with events
 * raised around sign-in and sign-out.
 */
using System;

namespace PrideZa.License
{
	public interface IIdeaAuthenticationInformartionProvider
	{
		event EventHandler<SignInEventArgs> AfterSignIn;
		event EventHandler<SignOutEventArgs> BeforeSignOut;
		event EventHandler<SignOutEventArgs> AfterSignOut;

		bool IsUserAuthenticated
		{
			get;
		}

		void AuthenticateUser();
		string GetUserName();
		string GetUserId();
		DateTime GetLeaseExpirationDate();
		string AuthenticateUserAndProvideAuthenticationToken();
	}
}
