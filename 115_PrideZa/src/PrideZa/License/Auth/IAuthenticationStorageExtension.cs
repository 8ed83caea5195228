using PrideZa.Common.Tools;

namespace PrideZa.License.Auth
{
	/// <summary>
	/// The authentication storage under the names that 115's authentication classes read and write it by.
	/// </summary>
	public static class IAuthenticationStorageExtension
	{
		extension(IAuthenticationStorage authenticationStorage)
		{
			/// <summary>
			/// The stored status of the signed-in user (<see cref="IAuthenticationStorage.LoadAuthenticatedUserStatus"/>,
			/// <see cref="IAuthenticationStorage.SaveAuthenticatedUserStatus"/>); null clears it.
			/// </summary>
			public AuthenticatedUserStatus AuthenticatedUserStatus
			{
				get { return authenticationStorage.LoadAuthenticatedUserStatus(); }
				set { authenticationStorage.SaveAuthenticatedUserStatus(value); }
			}

			/// <summary>
			/// The stored credentials of the user (<see cref="IAuthenticationStorage.LoadStoredUserCredentials"/>,
			/// <see cref="IAuthenticationStorage.SaveStoredUserCredentials"/>).
			/// </summary>
			public WindowsCredentialManagerUserCredentials UserCredentials
			{
				get { return authenticationStorage.LoadStoredUserCredentials(); }
				set { authenticationStorage.SaveStoredUserCredentials(value); }
			}
		}

		/// <summary>
		/// The stored status of the signed-in user (<see cref="IAuthenticationStorage.LoadAuthenticatedUserStatus"/>).
		/// </summary>
		public static AuthenticatedUserStatus GetAuthenticatedUserStatus(this IAuthenticationStorage authenticationStorage)
		{
			return authenticationStorage.LoadAuthenticatedUserStatus();
		}
	}
}
