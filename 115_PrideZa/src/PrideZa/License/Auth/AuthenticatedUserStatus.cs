/*
 * Groups a user's information with their refresh and access tokens as one mutable record; each
 * property reads and writes its own field with no checks, so any of them is null until assigned.
 */
namespace PrideZa.License.Auth
{
	public class AuthenticatedUserStatus
	{
		#region Constructor
		public AuthenticatedUserStatus()
		{

		}
		#endregion

		#region Public
		public AuthenticatedUserInformation UserInformation
		{
			get { return mUserInformation; }
			set { mUserInformation = value; }
		}

		public RefreshToken RefreshToken
		{
			get { return mRefreshToken; }
			set { mRefreshToken = value; }
		}

		public AccessToken AccessToken
		{
			get { return mAccessToken; }
			set { mAccessToken = value; }
		}
		#endregion
		#region Private
		AuthenticatedUserInformation mUserInformation;
		RefreshToken mRefreshToken;
		AccessToken mAccessToken;
		#endregion
	}
}
