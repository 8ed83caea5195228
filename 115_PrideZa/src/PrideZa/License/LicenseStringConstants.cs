/*
 * Shared string constants: one literal name plus the configuration and authentication file names.
 */
namespace PrideZa.License
{
	public static class LicenseStringConstants
	{
		public const string SyneLin = "SYNELIN";
		public const string KeyConfig = "keyconfig.INI";
		public const string AuthenticationFileName = "Authentication.xml";
	}
}
