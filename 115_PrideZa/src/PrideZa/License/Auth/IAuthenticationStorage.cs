using PrideZa.Common.Tools;

namespace PrideZa.License.Auth
{
	/// <summary>
	/// Interface
	/// </summary>
	public interface IAuthenticationStorage
    {
		/// <summary>
		/// Load authenticated user status
		/// </summary>
		/// <returns>Loaded status</returns>
		AuthenticatedUserStatus LoadAuthenticatedUserStatus();

        /// <summary>
        /// Save authenticated user status
        /// </summary>
        /// <param name="authenticatedUserStatus">Status for saving</param>
        void SaveAuthenticatedUserStatus(AuthenticatedUserStatus authenticatedUserStatus);

		/// <summary>
		/// Load stored user credential (email, password) in secured windows credentail storage
		/// </summary>
		/// <returns>email and password</returns>
		WindowsCredentialManagerUserCredentials LoadStoredUserCredentials();

        /// <summary>
        /// Save user email and password to secured windows credential storage
        /// </summary>
        /// <param name="storedUserCredentials">entered user credentials</param>
        void SaveStoredUserCredentials(WindowsCredentialManagerUserCredentials storedUserCredentials);
    }
}
