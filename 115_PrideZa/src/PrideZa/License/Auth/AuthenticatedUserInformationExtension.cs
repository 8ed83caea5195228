namespace PrideZa.License.Auth
{
	/// <summary>
	/// The user's information under the names that 115's licence classes read and write it by;
	/// extension members, so the stored form keeps its own properties only.
	/// </summary>
	public static class AuthenticatedUserInformationExtension
	{
		extension(AuthenticatedUserInformation authenticatedUserInformation)
		{
			/// <summary>
			/// The login the user signs in with (<see cref="AuthenticatedUserInformation.Username"/>).
			/// </summary>
			public string Login
			{
				get { return authenticatedUserInformation.Username; }
				set { authenticatedUserInformation.Username = value; }
			}

			/// <summary>
			/// The user's e-mail (<see cref="AuthenticatedUserInformation.Email"/>).
			/// </summary>
			public string EMail
			{
				get { return authenticatedUserInformation.Email; }
				set { authenticatedUserInformation.Email = value; }
			}

			/// <summary>
			/// The subject of the user's tokens: the user account id (<see cref="AuthenticatedUserInformation.UserAccountId"/>).
			/// </summary>
			public string Subject => authenticatedUserInformation.UserAccountId;
		}

		extension(AuthenticatedUserInformation authenticatedUserInformation)
		{
			/// <summary>
			/// The user's full name (<see cref="AuthenticatedUserInformation.Name"/>).
			/// </summary>
			public string FullName => authenticatedUserInformation.Name;

			/// <summary>
			/// As <c>Login</c> (115's Windows credential storage).
			/// </summary>
			public string UserName
			{
				get { return authenticatedUserInformation.Username; }
				set { authenticatedUserInformation.Username = value; }
			}

			/// <summary>
			/// The user account id (<see cref="AuthenticatedUserInformation.UserAccountId"/>).
			/// </summary>
			public string UserNalpId
			{
				get { return authenticatedUserInformation.UserAccountId; }
				set { authenticatedUserInformation.UserAccountId = value; }
			}
		}
	}
}
