using PrideZa.Diagnostics;
using PrideZa.License.Auth;
using PrideZa.License.Tools;
using System;
using Newtonsoft.Json;
using System.Security.Principal;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using System.Security.Claims;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.Diagnostics.Tracing;
using System.Threading;
using System.Security.Authentication;
using System.Net;

namespace Licensing
{
	/// <summary>
	/// Provides an access token for the currently logged-in user. 
	/// </summary>
	internal class AccessTokenProvider : AuthenticationManager, IAccessTokenProvider
	{
		private static readonly IIdeaLogger log = IdeaDiagnostics.GetLogger("Licensing.AccessTokenProvider", LoggerCreationOptions.Default);

		private readonly IAuthenticationStorage authTokenStorage;

		/// <summary>
		/// An access token we are currently using
		/// </summary>
		private AccessToken? currentAccessToken;

		public AccessTokenProvider(
			IAuthenticationWebServiceClient authenticationWebServiceClient,
			IConfigurationStorage configurationStorage,
			IAuthenticationStorage authTokenStorage,
			ICrossProcessCommunication crossProcessCommunication,
			IDiagnosticsScopeSetter diagnosticsScopeSetter,
			ILicenseAppRunner licenseAppRunner,
			IDataCarrier dataCarrier)
			: base(authenticationWebServiceClient,
				  configurationStorage,
				  authTokenStorage,
				  crossProcessCommunication,
				  diagnosticsScopeSetter,
				  licenseAppRunner,
				  dataCarrier,
				  null,
				  null)
		{
			log.LogEvent(Events.DebugEvent, "AccessTokenProvider() : instance created.", null);

			this.authTokenStorage = authTokenStorage;
		}

		/// <summary>
		/// Returns an instance of <see cref="AccessToken"/> for the currently logged-in user.
		/// </summary>
		public async Task<AccessToken> GetAccessTokenAsync(CancellationToken cancellationToken)
		{
			// The cache is checked first, so storage is read at most once per cleared cache; no
			// locking here, so concurrent first calls can each read storage or regenerate.
			if (this.currentAccessToken == null)
			{
				log.LogEvent(Events.TracingEvent, "A.B.C() : Getting refresh token from authTokenStorage");
				AuthenticatedUserStatus? authenticatedUserStatus = this.authTokenStorage.GetAuthenticatedUserStatus();

				// A stored status with no access token is treated like no status at all and leads
				// to regenerating tokens.
				if (authenticatedUserStatus != null && authenticatedUserStatus.AccessToken != null)
				{
					log.LogEvent(Events.TracingEvent, "A.B.C() : Refresh token found in authTokenStorage.");
					this.currentAccessToken = authenticatedUserStatus.AccessToken;
				}
				else
				{
					log.LogEvent(Events.TracingEvent, "A.B.C() : Refresh token is not availalable in authTokenStorage. Generating new refresh and access tokens.");
					AccessToken refreshedAccessToken = await this.RegenerateAccessTokenAsync(cancellationToken);
					// RegenerateAccessTokenAsync already sets the cache; this assignment keeps the
					// field set on this path too.
					this.currentAccessToken = refreshedAccessToken;
				}
			}

			log.LogEvent(Events.TracingEvent, "A.B.C() : accessToken is available.");
			// Non-null here because both branches above assign a token before reaching this line.
			return this.currentAccessToken!;
		}

		/// <summary>
		/// Regenerate both the access and refresh tokens and dispose of the old tokens if they were valid
		/// </summary>
		public async Task<AccessToken> RegenerateAccessTokenAsync(CancellationToken cancellationToken)
		{
			log.LogEvent(Events.TracingEvent, "A.B.C() : Initializing machine.");
			(RefreshToken refreshToken, AccessToken accessToken) = await this.RefreshTokensAsync(cancellationToken);

			this.currentAccessToken = accessToken;

			log.LogEvent(Events.TracingEvent, "A.B.C() : accessToken regenerated.");
			return this.currentAccessToken;
		}


		/// <summary>
		/// Clears the access token cached by this class, so next time a new one will be acquired
		/// </summary>
		public async Task ClearCachedAccessTokenAsync(CancellationToken cancellationToken)
		{
			// Only the in-memory token is dropped; storage is untouched, so the next
			// GetAccessTokenAsync may reload the same stored token.
			this.currentAccessToken = null;

			// Completes synchronously; the cancellation token is not observed.
			await Task.CompletedTask;
		}
	}
}
