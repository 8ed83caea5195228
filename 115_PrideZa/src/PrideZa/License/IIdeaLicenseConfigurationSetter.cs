/*
 * Disposable handle over configuration options, with Save to persist them.
 */
using System;

namespace PrideZa.License
{
	public interface IIdeaLicenseConfigurationSetter : IDisposable
	{
		IIdeaLicenseConfigurationOptions ConfigurationOptions
		{
			get;
		}

		void Save();
	}
}
