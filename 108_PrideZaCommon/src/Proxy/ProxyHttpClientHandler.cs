/*
 * Primary HTTP handler that reloads the proxy settings from storage before every request and
 * points a shared switcher at either a configured WebProxy or an empty one. The handler's Proxy is
 * set to the switcher only once, because HttpClientHandler does not allow Proxy to change after it
 * starts sending. Later changes go through SwitchProxy instead.
 */
using PrideZa.Common.Proxy;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.Common.Proxy;

public class ProxyHttpClientHandler : HttpClientHandler
{
	private WebProxyTargetSwitcher webProxyConfiguration;

	private IIdeaProxyConfigurationStorage ideaProxyConfigurationStorage;

	private WebProxy unconfiguredProxy = new WebProxy();
	
	protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
	{
		ReconfigureProxy();
		return await base.SendAsync(request, cancellationToken);

	}

	public ProxyHttpClientHandler(WebProxyTargetSwitcher webProxyConfiguration, IIdeaProxyConfigurationStorage ideaProxyConfigurationStorage)
	{
		this.ideaProxyConfigurationStorage = ideaProxyConfigurationStorage;
		this.webProxyConfiguration = webProxyConfiguration;
		// Runs before Proxy is assigned, so the switcher already holds a proxy when the handler
		// first uses it.
		ReconfigureProxy();
		Proxy = webProxyConfiguration;
	}

	private void ReconfigureProxy()
	{
		var configuration = ideaProxyConfigurationStorage.LoadConfigurationOptions();

		if (configuration?.UseProxy == true)
		{
			var proxy = new WebProxy($"{configuration.ProxyUrl}:{configuration.ProxyPort}");

			proxy.Credentials = new NetworkCredential(configuration.ProxyUsername, configuration.ProxyPassword);

			webProxyConfiguration.SwitchProxy(proxy);
			// Bypass is cleared here; switching back to the unconfigured proxy sets it again.
			webProxyConfiguration.isBypassed = false;
		}
		else
		{
			webProxyConfiguration.SwitchProxy(unconfiguredProxy);
			webProxyConfiguration.isBypassed = true;
		}
	}
}
