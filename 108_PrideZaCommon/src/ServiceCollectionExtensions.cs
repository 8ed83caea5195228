using PrideZa.Common.Proxy;
using PrideZa.Common.HttpLogger;
using PrideZa.Common.HttpCorrelationId;
using PrideZa.Diagnostics;
using Microsoft.Extensions.DependencyInjection;

namespace PrideZa.Common;

public static class ServiceCollectionExtensions
{
	/// <summary>
	/// Registers the handlers and proxy services as transient, so each HTTP client pipeline built
	/// by the factory gets its own handler instances.
	/// </summary>
	public static IServiceCollection AddCommonServices(this IServiceCollection serviceCollection)
	{
		serviceCollection.AddTransient<CorrelationIdDelegatingHandler>();
		serviceCollection.AddTransient<HttpRequestLogger>();
		serviceCollection.AddTransient<ProxyHttpClientHandler>();
		serviceCollection.AddTransient<WebProxyTargetSwitcher>();
		serviceCollection.AddTransient<IIdeaProxyConfigurationStorage, IdeaProxyConfigurationStorage>();
		serviceCollection.AddTransient<IProductVersionGetter, ProductVersionGetter>();
		return serviceCollection;
	}

	/// <summary>
	/// Add the default request logger middleware to all http requests
	/// </summary>
	public static IHttpClientBuilder AddRequestLogger(this IHttpClientBuilder httpClientBuilder)
	{
		// The factory argument is ignored; a new logger handler is built for each pipeline,
		// because a handler instance cannot be reused across pipelines.
		return httpClientBuilder.AddHttpMessageHandler(provider => GetHttpRequestLogger());

		// local function to get a customized instance of the middleware
		HttpRequestLogger GetHttpRequestLogger()
		{
			var logger = new HttpRequestLogger("common.http.request", LoggerCreationOptions.EnsureUniqueName); // override default logger name
			return logger;
		}
	}

	/// <summary>
	/// Add the default request logger middleware to all http requests
	/// </summary>
	public static IHttpClientBuilder AddRequestLogger(this IHttpClientBuilder httpClientBuilder, string loggerName, LoggerCreationOptions options = LoggerCreationOptions.EnsureUniqueName)
	{
		// Same as the overload above, but with a caller-chosen logger name and creation options
		// captured by the local function.
		return httpClientBuilder.AddHttpMessageHandler(provider => GetHttpRequestLogger());

		// local function to get a customized instance of the middleware
		HttpRequestLogger GetHttpRequestLogger()
		{
			var logger = new HttpRequestLogger(loggerName, options); // override default logger name
			return logger;
		}
	}

	/// <summary>
	/// Add the correlation id lookup and enrichment
	/// </summary>
	public static IHttpClientBuilder AddCorrelationIdEnricher(this IHttpClientBuilder httpClientBuilder)
	{
		// Resolved from the container, so AddCommonServices must be called first or the handler
		// cannot be created.
		return httpClientBuilder.AddHttpMessageHandler<CorrelationIdDelegatingHandler>();
	}

	/// <summary>
	/// Makes the proxy-aware handler the innermost handler, so every request reads the stored proxy
	/// settings before it is sent.
	/// </summary>
	public static IHttpClientBuilder ConfigurePrimaryHttpMessageHandlerWithProxy(this IHttpClientBuilder builder)
	{
		builder.ConfigurePrimaryHttpMessageHandler<ProxyHttpClientHandler>();
		return builder;
	}

	/// <summary>
	/// Adds the diagnostics scope of the request: its correlation id (<see cref="AddCorrelationIdEnricher"/>), as 115's licence services call it.
	/// </summary>
	public static IHttpClientBuilder AddDiagnosticsScopeHandler(this IHttpClientBuilder httpClientBuilder) => httpClientBuilder.AddCorrelationIdEnricher();

	/// <summary>
	/// Logs the requests under the logger's name (<see cref="AddRequestLogger(IHttpClientBuilder, string, LoggerCreationOptions)"/>), as 115's licence services call it.
	/// </summary>
	public static IHttpClientBuilder AddHttpLogging(this IHttpClientBuilder httpClientBuilder, string loggerName, LoggerCreationOptions options) => httpClientBuilder.AddRequestLogger(loggerName, options);

	/// <summary>
	/// Makes the default primary handler the innermost one (<see cref="ConfigurePrimaryHttpMessageHandlerWithProxy"/>), as 115's licence services call it.
	/// </summary>
	public static IHttpClientBuilder AddDefaultPolicyHandler(this IHttpClientBuilder httpClientBuilder) => httpClientBuilder.ConfigurePrimaryHttpMessageHandlerWithProxy();
}
