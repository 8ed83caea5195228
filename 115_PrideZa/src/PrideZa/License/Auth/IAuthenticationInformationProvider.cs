namespace PrideZa.License.Auth
{
	/// <summary>
	/// Interface for getting complete information about authenticated user
	/// </summary>
	public interface IAuthenticationInformationProvider
	{
		/// <summary>
		/// Get complete information about authenticated user
		/// </summary>
		AuthenticatedUserInformation GetAuthenticatedUserInformation();

		/// <summary>
		/// The authenticated user, as the launcher reads it (<see cref="GetAuthenticatedUserInformation"/>).
		/// </summary>
		AuthenticatedUserInformation AuthenticatedUserInformation { get; }
	}
}
