/*
 * Exposes license configuration options, which are changed either through a disposable setter or
 * through an action passed to SaveConfiguration.
 */
using System;

namespace PrideZa.License
{
	public interface IIdeaLicenseConfigurationStorage
	{
		IIdeaLicenseConfigurationSetter GetConfigurationSetter();
		void SaveConfiguration(Action<IIdeaLicenseConfigurationOptions> optionsAction);

		IIdeaLicenseConfigurationOptions ConfigurationOptions
		{
			get;
		}
	}
}
