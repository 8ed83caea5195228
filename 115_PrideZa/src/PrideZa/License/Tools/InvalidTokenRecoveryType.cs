namespace PrideZa.License.Tools
{
	/// <summary>
	/// Defines ways of recovering from invalid token loaded from outside.
	/// </summary>
	public enum InvalidTokenRecoveryType
	{
		/// <summary>
		/// Keep token in storage
		/// </summary>
		NoAction,

		/// <summary>
		/// Removes token from storage
		/// </summary>
		DisposeToken,

		/// <summary>
		/// Deletes the token file in storage
		/// </summary>
		ReleaseToken
	}

	/// <summary>
	/// Selects what a licensing process started by ILicenseAppRunner does.
	/// </summary>
	public enum LicenseRunMode
	{
		/// <summary>
		/// Sign the user in.
		/// </summary>
		AuthenticateUser,

		/// <summary>
		/// Show licensed product features.
		/// </summary>
		ShowLicenseFeatures,

		/// <summary>
		/// Manage the licence of the calling program, which the other programs share.
		/// </summary>
		ModuleOwnedShared
	}
}
