using System.Configuration;

namespace PrideZa.BasicApplication
{
	/// <summary>
	/// The Common settings that the suite's programs share; a program takes over those of an
	/// earlier version at its start (Upgrade).
	/// </summary>
	public sealed class CommonSettings : ApplicationSettingsBase
	{
		public static CommonSettings Default { get; } = (CommonSettings)Synchronized(new CommonSettings());
	}
}
