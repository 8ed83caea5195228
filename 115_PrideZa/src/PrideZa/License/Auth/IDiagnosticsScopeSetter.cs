namespace PrideZa.License.Auth
{
	/// <summary>
	/// Defines global scope tags according to authenticated user information. 
	/// </summary>
	public interface IDiagnosticsScopeSetter
	{
        /// <summary>
        /// Sets the IdeaDiagnostics global scope tags according to authenticated user.
        /// </summary>
        /// <param name="authenticatedUserInformation">information about user. If null, then user is anonymous.</param>
        void SetGlobalIdeaDiagnosticsScopeTags(AuthenticatedUserInformation authenticatedUserInformation);
	}
}
