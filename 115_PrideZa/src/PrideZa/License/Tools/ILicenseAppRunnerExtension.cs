namespace PrideZa.License.Tools
{
	/// <summary>
	/// The licence program's start under the name that 115's authentication manager calls it by.
	/// </summary>
	public static class ILicenseAppRunnerExtension
	{
		/// <summary>
		/// Runs the licence program in the mode (<see cref="ILicenseAppRunner.RunLicenseProcess"/>).
		/// </summary>
		public static void SetLicenseMode(this ILicenseAppRunner licenseAppRunner, LicenseRunMode runMode)
		{
			licenseAppRunner.RunLicenseProcess(runMode);
		}
	}
}
