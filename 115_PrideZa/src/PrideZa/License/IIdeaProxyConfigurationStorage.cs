/*
 * Stores proxy options, which are updated by passing an action, and reports whether a migration is
 * needed.
 */
using System;
using PrideZa.Common.Proxy;

namespace PrideZa.License
{
	public interface IIdeaProxyConfigurationStorage
	{
		void SaveConfiguration(Action<IIdeaProxyConfigurationOptions> optionsAction);

		IIdeaProxyConfigurationOptions ConfigurationOptions
		{
			get;
		}

		bool MigrationNeeded();
	}
}
