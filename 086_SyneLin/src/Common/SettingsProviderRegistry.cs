using System.Collections.Generic;
using System.Configuration;

namespace SyneLin.Common
{
	/// <summary>
	/// The settings a program's brand brings along, registered at the start beside the program's
	/// own.
	/// </summary>
	public static class SettingsProviderRegistry
	{
		private static readonly List<ApplicationSettingsBase> registered = new List<ApplicationSettingsBase>();

		public static IReadOnlyList<ApplicationSettingsBase> Registered => registered;

		public static void Register(ApplicationSettingsBase settings)
		{
			if (!registered.Contains(settings))
			{
				registered.Add(settings);
			}
		}

	}
}
