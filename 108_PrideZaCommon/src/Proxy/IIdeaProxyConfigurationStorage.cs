/*
 * Contract for loading the proxy settings and saving the edits made to them.
 */
using System;

namespace PrideZa.Common.Proxy;

public interface IIdeaProxyConfigurationStorage
{
	void SaveProxyConfiguration(Action<IIdeaProxyConfigurationOptions> optionsAction);
	IdeaProxyConfigurationOptions LoadConfigurationOptions();
}
