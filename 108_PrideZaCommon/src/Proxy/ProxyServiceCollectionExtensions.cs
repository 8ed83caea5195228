using Microsoft.Extensions.DependencyInjection;
using PrideZa.WindowsTools;

namespace PrideZa.Common.Proxy;

public static class ProxyServiceCollectionExtensions
{
	/// <summary>
	/// The proxy-aware HTTP handler with what it is built from: the proxy switcher, the stored proxy
	/// settings and the Windows credential store that keeps their password.
	/// </summary>
	public static IServiceCollection AddProxy(this IServiceCollection serviceCollection)
	{
		return serviceCollection.AddCommonServices().AddWindowsToolsServices();
	}

	/// <summary>
	/// As <see cref="AddProxy"/>, under the name the connection app's start calls it by.
	/// </summary>
	public static IServiceCollection AddProxyHttpClientService(this IServiceCollection serviceCollection) => serviceCollection.AddProxy();
}
