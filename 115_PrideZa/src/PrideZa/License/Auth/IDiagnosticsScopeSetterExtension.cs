namespace PrideZa.License.Auth
{
	/// <summary>
	/// The diagnostics scope's user under the names that 115's authentication classes set it by.
	/// </summary>
	public static class IDiagnosticsScopeSetterExtension
	{
		/// <summary>
		/// Tags what is logged from now on with the user; null clears it (<see cref="IDiagnosticsScopeSetter.SetGlobalIdeaDiagnosticsScopeTags"/>).
		/// </summary>
		public static void UpdateCurrentDiagnosticScope(this IDiagnosticsScopeSetter diagnosticsScopeSetter, AuthenticatedUserInformation authenticatedUserInformation)
		{
			diagnosticsScopeSetter.SetGlobalIdeaDiagnosticsScopeTags(authenticatedUserInformation);
		}

		/// <summary>
		/// As <see cref="UpdateCurrentDiagnosticScope"/> (115's authentication manager).
		/// </summary>
		public static void SetUser(this IDiagnosticsScopeSetter diagnosticsScopeSetter, AuthenticatedUserInformation authenticatedUserInformation)
		{
			diagnosticsScopeSetter.SetGlobalIdeaDiagnosticsScopeTags(authenticatedUserInformation);
		}
	}
}
