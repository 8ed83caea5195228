using System.Net;
using Microsoft.Extensions.DependencyInjection;
using PrideZa.Diagnostics.Internal;

namespace PrideZa.Common.Proxy;

/// <summary>
/// Points the process's default web proxy (what WebRequest and WebClient use) at the proxy the
/// user configured, through the same proxy switcher as the program's HTTP clients. The proxy
/// services must be in the collection (AddProxy).
/// </summary>
public static class WebProxyInitializer
{
	public static void InitializeSystemProxy(IServiceCollection serviceCollection, IIdeaCurrentUserInformationGetter currentUserInformationGetter)
	{
		ProxyHttpClientHandler handler = serviceCollection.BuildServiceProvider().GetRequiredService<ProxyHttpClientHandler>();
		WebRequest.DefaultWebProxy = handler.Proxy;
	}
}
