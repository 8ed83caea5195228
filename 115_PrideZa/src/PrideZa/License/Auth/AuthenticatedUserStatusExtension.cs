namespace PrideZa.License.Auth
{
	/// <summary>
	/// The stored status's parts under the names that 115's authentication classes read them by;
	/// extension members, so the stored form keeps its own properties only.
	/// </summary>
	public static class AuthenticatedUserStatusExtension
	{
		extension(AuthenticatedUserStatus authenticatedUserStatus)
		{
			/// <summary>
			/// The signed-in user's information (<see cref="AuthenticatedUserStatus.UserInformation"/>).
			/// </summary>
			public AuthenticatedUserInformation AuthenticationInformation
			{
				get { return authenticatedUserStatus.UserInformation; }
				set { authenticatedUserStatus.UserInformation = value; }
			}

			/// <summary>
			/// As <see cref="AuthenticationInformation"/> (115's authentication information provider).
			/// </summary>
			public AuthenticatedUserInformation Information => authenticatedUserStatus.UserInformation;

			/// <summary>
			/// The access token of the sign-in (<see cref="AuthenticatedUserStatus.AccessToken"/>).
			/// </summary>
			public AccessToken Jwt => authenticatedUserStatus.AccessToken;

			/// <summary>
			/// The access token of the user's cloud sign-in, whose details are logged (<see cref="AuthenticatedUserStatus.AccessToken"/>).
			/// </summary>
			public AccessToken SingleACloudLogin => authenticatedUserStatus.AccessToken;
		}

		extension(AuthenticatedUserStatus authenticatedUserStatus)
		{
			/// <summary>
			/// As <c>AuthenticationInformation</c> (115's seat reservation service).
			/// </summary>
			public AuthenticatedUserInformation AuthenticatedUser => authenticatedUserStatus.UserInformation;

			/// <summary>
			/// The token whose details 115's seat reservation service logs beside the user's name:
			/// the access token of the sign-in (<see cref="AuthenticatedUserStatus.AccessToken"/>).
			/// </summary>
			public AccessToken Name => authenticatedUserStatus.AccessToken;

			/// <summary>
			/// As <c>AuthenticationInformation</c> (115's Windows credential storage).
			/// </summary>
			public AuthenticatedUserInformation AuthenticatedUserInformation
			{
				get { return authenticatedUserStatus.UserInformation; }
				set { authenticatedUserStatus.UserInformation = value; }
			}
		}
	}
}
