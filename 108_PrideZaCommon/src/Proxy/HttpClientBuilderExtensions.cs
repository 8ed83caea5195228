using System.Net.Http;
using Microsoft.Extensions.DependencyInjection;
using PrideZa.Diagnostics;

namespace PrideZa.Common.Proxy;

/// <summary>
/// The steps of a cloud client's HTTP pipeline as the connection app's start adds them: the
/// program's API info on each request, the proxy-aware handler, failed responses as errors, and
/// the request log.
/// </summary>
public static class HttpClientBuilderExtensions
{
	/// <summary>
	/// Registers the handler that tells the server which program sends the request
	/// (<see cref="AddApiInfoHandler"/> takes it from the collection).
	/// </summary>
	public static IServiceCollection AddWebClientApiInfo(this IServiceCollection serviceCollection)
	{
		serviceCollection.AddTransient<ApiInfoHandler>();
		return serviceCollection;
	}

	/// <summary>
	/// Each request names the program and its version (<see cref="ApiInfoHandler"/>); the collection
	/// must have <see cref="AddWebClientApiInfo"/>.
	/// </summary>
	public static IHttpClientBuilder AddApiInfoHandler(this IHttpClientBuilder httpClientBuilder)
	{
		return httpClientBuilder.AddHttpMessageHandler<ApiInfoHandler>();
	}

	/// <summary>
	/// Makes the proxy-aware handler the innermost one (<see cref="ServiceCollectionExtensions.ConfigurePrimaryHttpMessageHandlerWithProxy"/>).
	/// </summary>
	public static IHttpClientBuilder AddProxyHandler(this IHttpClientBuilder httpClientBuilder) => httpClientBuilder.ConfigurePrimaryHttpMessageHandlerWithProxy();

	/// <summary>
	/// A response that is no success reaches the client as an <see cref="HttpRequestException"/>.
	/// </summary>
	public static IHttpClientBuilder AddErrorHandler(this IHttpClientBuilder httpClientBuilder)
	{
		return httpClientBuilder.AddHttpMessageHandler(provider => new HttpErrorHandler());
	}

	/// <summary>
	/// Logs the requests under the logger's name (<see cref="ServiceCollectionExtensions.AddRequestLogger(IHttpClientBuilder, string, LoggerCreationOptions)"/>).
	/// </summary>
	public static IHttpClientBuilder AddLogging(this IHttpClientBuilder httpClientBuilder, string loggerName, LoggerCreationOptions options) => httpClientBuilder.AddRequestLogger(loggerName, options);
}
