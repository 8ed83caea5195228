/*
 * Starts the licence process in a given LicenseRunMode, such as authenticating the user or showing
 * licence features.
 */
namespace PrideZa.License.Tools
{
  public interface ILicenseAppRunner
  {
		void RunLicenseProcess(LicenseRunMode runMode);
  }
}
