using System.Configuration;

namespace PrideZa.BasicApplication
{
	/// <summary>
	/// The Presentation settings that the suite's programs share; a program takes over those of an
	/// earlier version at its start (Upgrade).
	/// </summary>
	public sealed class PresentationSettings : ApplicationSettingsBase
	{
		public static PresentationSettings Default { get; } = (PresentationSettings)Synchronized(new PresentationSettings());
	}
}
