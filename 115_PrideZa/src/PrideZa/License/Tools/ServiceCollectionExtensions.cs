/*
 * Registers the licensing services in a dependency-injection container. It first decides whether
 * the current user counts as local, then picks the auth and account API base addresses: a
 * non-empty environment variable wins, otherwise local users get the release addresses and all
 * others the staging ones. Both typed HTTP clients share retry, diagnostics scope, logging and
 * default policy handlers, and the account API client also passes through TokenRefreshHandler. The
 * remaining interfaces are bound to their implementations, mostly as transient.
 */
using PrideZa.Diagnostics;
using PrideZa.Diagnostics.Internal;
using PrideZa.License.Tools;
using PrideZa.License.Auth;
using PrideZa.License.Seat;
using Licensing;
using Polly;
using Polly.Contrib.WaitAndRetry;
using System;
using System.Net.Http;
using Microsoft.Extensions.DependencyInjection;
using PrideZa.Common;

namespace PrideZa.License.Tools
{
	public static class ServiceCollectionExtensions
	{
		private const string STAGING_AUTH_URL = "https://staging.auth.service.example/";
		private const string RELEASE_AUTH_URL = "https://auth.service.example/";
		private const string AUTH_URL_ENVIRONMENTAL_VARIABLE = "IDEA_AUTH_URL";
		private const string STAGING_ACCOUNT_API_URL = "https://staging.account-api.service.example/";
		private const string RELEASE_ACCOUNT_API_URL = "https://account-api.service.example/";
		private const string ACCOUNT_API_URL_ENVIRONMENTAL_VARIABLE = "IDEA_ACCOUNT_URL";
		/// <summary>
		/// Static logger shared by every call; it records only the chosen service addresses.
		/// </summary>
		private readonly static IIdeaLogger _logger = IdeaDiagnostics.GetLogger("ServiceCollectionExtensions", LoggerCreationOptions.Default);

		/// <summary>
		/// The licence services under the name the launcher's window registers them by (<see cref="AddLicenseServices"/>).
		/// </summary>
		public static IServiceCollection AddLicensing(this IServiceCollection serviceCollection)
		{
			// No user information getter is passed, so the local check falls back to
			// ExtendedUserInformationGetter.
			return serviceCollection.AddLicenseServices();
		}

		public static IServiceCollection AddLicenseServices(this IServiceCollection serviceCollection, IIdeaCurrentUserInformationGetter ideaUserInformationGetter = null)
		{
			// Information from a supplied getter is used; otherwise a new
			// ExtendedUserInformationGetter is queried, and Utils.IsUserLocal decides the result.
			var isLocalRequest = Utils.IsUserLocal(ideaUserInformationGetter != null ? ideaUserInformationGetter.GetCurrentUserInformation() : Utils.GetUserInformation(new ExtendedUserInformationGetter()));

			var accountUiUrl = Environment.GetEnvironmentVariable(ACCOUNT_API_URL_ENVIRONMENTAL_VARIABLE);
            var authServiceUrl = Environment.GetEnvironmentVariable(AUTH_URL_ENVIRONMENTAL_VARIABLE);

            string accountApiUrl;
            // A null or empty IDEA_ACCOUNT_URL counts as unset; for example, unset with
            // isLocalRequest false gives STAGING_ACCOUNT_API_URL.
            if (!String.IsNullOrEmpty(accountUiUrl))
                accountApiUrl = accountUiUrl;
            else if (isLocalRequest)
                accountApiUrl = RELEASE_ACCOUNT_API_URL;
            else
                accountApiUrl = STAGING_ACCOUNT_API_URL; 



            // Same rule for IDEA_AUTH_URL: a non-empty value is used as it stands.
            string authUrl = String.IsNullOrEmpty(authServiceUrl)
              ? (isLocalRequest ? RELEASE_AUTH_URL : STAGING_AUTH_URL)
              : authServiceUrl;

            _logger.Info("Using AUTH service URL: " + authUrl + ".");
			_logger.Info("Using account API service URL: " + accountApiUrl + ".");


            // The base-address lambda runs when a client is created, so a malformed URL throws
            // UriFormatException then, not during registration. Transient HTTP failures (5xx, 408,
            // HttpRequestException) are retried up to three times with jittered delays that start
            // around one second and grow; the retry policy is outermost, so each attempt passes
            // through the handlers added after it.
            serviceCollection.AddHttpClient<IAuthenticationWebServiceClient, AuthenticationClient>(
                                    httpClient => httpClient.BaseAddress = new Uri(authUrl))
							.AddTransientHttpErrorPolicy(policyBuilder => policyBuilder.WaitAndRetryAsync(Backoff.DecorrelatedJitterBackoffV2(TimeSpan.FromSeconds(1), 3)))
							.AddDiagnosticsScopeHandler()
							.AddHttpLogging("AuthenticationWebServiceClient", LoggerCreationOptions.Http)
							.AddDefaultPolicyHandler();

            // Same pipeline as the auth client, plus TokenRefreshHandler between the diagnostics
            // scope and logging handlers; the auth client has none.
            serviceCollection.AddHttpClient<IAccountApiWebServiceClient, SeatApiClient>(
							httpClient => httpClient.BaseAddress = new Uri(accountApiUrl))
							.AddTransientHttpErrorPolicy(policyBuilder => policyBuilder.WaitAndRetryAsync(Backoff.DecorrelatedJitterBackoffV2(TimeSpan.FromSeconds(1), 3)))
							.AddDiagnosticsScopeHandler()
                            .AddAuthenticationHttpMessageHandler()
							.AddHttpLogging("AccountApiWebServiceClient", LoggerCreationOptions.Http)
							.AddDefaultPolicyHandler();

            //DI for xml storage with Seat configs
            serviceCollection.AddTransient<ISeatConfigurationXmlStorage, SeatConfigurationXmlStorage>();
			//DI for JSON storage with RequestedFeaturesConfiguration
			serviceCollection.AddTransient<IRequestedFeaturesConfigurationJsonStorage, RequestedFeaturesStorage>();

			serviceCollection.AddTransient<ICrossProcessCommunication, CrossProcessCommunication>();
			serviceCollection.AddTransient<IConfigurationStorage, LicenseConfigurationStorage>();
            serviceCollection.AddTransient<IDiagnosticsScopeSetter, UserDiagnosticsScopeSetter>();
            serviceCollection.AddTransient<ITimeProvider, SystemTimeProvider>();
            serviceCollection.AddTransient<IDataCarrier, LicenseDataProvider>();
            serviceCollection.AddTransient<IBackgroundJobs, LicenseBackgroundJobs>();
            serviceCollection.AddTransient<IUserInformationGetter, CurrentUserInformationGetter>();
			// Singleton: one HardwareIdGetter is shared for the container's lifetime, unlike the
			// transient services, which are created anew on each resolution.
			serviceCollection.AddSingleton<IHardwareIdGetter, HardwareIdGetter>();


            serviceCollection.AddTransient<IAuthenticationService, AuthenticationService>();
            serviceCollection.AddTransient<IAuthenticationInformationProvider, AuthenticationInformationProvider>();
            // Also a singleton, so every consumer resolved from the same container shares one
            // AccessTokenProvider.
            serviceCollection.AddSingleton<IAccessTokenProvider, AccessTokenProvider>();
			serviceCollection.AddTransient<IAuthenticationStorage, WindowsCredentialAuthenticationStorage>();



            serviceCollection.AddTransient<LicenseStartupService>();
			serviceCollection.AddTransient<ILicenseAppRunner, LicenseAppRunner>();


			//Seats
			serviceCollection.AddTransient<TokenRefreshHandler>();
			serviceCollection.AddTransient<ISeatReservationService, SeatReservationService>();
			serviceCollection.AddTransient<ISeatStatusProvider, SeatStatusProvider>();
            serviceCollection.AddTransient<IJwtSignatureChecker, SeatTokenSignatureChecker>();
            serviceCollection.AddTransient<ISeatStorage, WindowsSeatStorage>();
            serviceCollection.AddTransient<IAvailableFeaturesCache, AvailableFeaturesCache>();

            serviceCollection.AddTransient<IFeatureHolder, FeatureLicenseStore>();
            serviceCollection.AddTransient<IRequestedFeaturesConfigurator, RequestedFeaturesConfigurator>();

            serviceCollection.AddTransient<SeatRefreshService>();


            // Further registrations are appended to the same collection before it is returned.
            ApplicationInformation.AddServices(serviceCollection);

			return serviceCollection;
		}

		/// <summary>
		/// AddHttpMessageHandler resolves TokenRefreshHandler from the container when each client's
		/// pipeline is built, so it relies on the transient TokenRefreshHandler registration made
		/// in AddLicenseServices.
		/// </summary>
		public static IHttpClientBuilder AddAuthenticationHttpMessageHandler(this IHttpClientBuilder httpClientBuilder)
		{
			return httpClientBuilder.AddHttpMessageHandler<TokenRefreshHandler>();
		}
	}
}
