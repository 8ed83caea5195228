/*
 * Signs a user in against an authentication web service, refreshes the refresh/access token pair,
 * and signs the user out. The current user status and any saved credentials live in an injected
 * authentication storage that all three methods share. Sign-in writes a new status and, depending
 * on its flags, a credential record. Token refresh reads that status and asks the service for new
 * tokens. When refresh is impossible or rejected, it falls back to signing in again with the saved
 * credentials or to switching the license runner into user-authentication mode. Each method
 * replaces or clears AuthenticatedUserStatus as a whole rather than editing the stored object.
 */
using System;
using System.Threading.Tasks;
using System.Threading;
using PrideZa.Common.Tools;
using PrideZa.Diagnostics;
using PrideZa.License.Auth;
using PrideZa.License.Tools;

namespace Licensing
{
	/// <summary>
	/// Authenticates the user and manages the authentication tokens.
	/// </summary>
	internal class AuthenticationManager : TokenLoggingBase
	{
		/// <summary>
		/// Shared by all instances, so messages from every method and every instance go through
		/// this one logger.
		/// </summary>
		private static readonly IIdeaLogger _logger = IdeaDiagnostics.GetLogger("Licensing.AuthenticationManager", LoggerCreationOptions.Default);

		private readonly IAuthenticationWebServiceClient _authWsClient;
		private readonly IConfigurationStorage _config;
		private readonly IAuthenticationStorage _authenticationData;
		private readonly ICrossProcessCommunication _crossProcessCommunication;
		private readonly IDiagnosticsScopeSetter _diagnosticsScopeSetter;
		private readonly ILicenseAppRunner _licenseAppRunner;
		/// <summary>
		/// May be null: SignOutAsync2 checks it before use, while the other dependencies are used
		/// without a check.
		/// </summary>
		private readonly IAccessTokenProvider _accessTokenProvider;
		private readonly IFeatureHolder _featureHolder;

		public AuthenticationManager(
			IAuthenticationWebServiceClient authWsClient,
			IConfigurationStorage config,
			IAuthenticationStorage authenticationData,
			ICrossProcessCommunication crossProcessCommunication,
			IDiagnosticsScopeSetter diagnosticsScopeSetter,
			ILicenseAppRunner licenseAppRunner,
			IDataCarrier ide,
			IAccessTokenProvider accessTokenProvider,
			IFeatureHolder featureHolder
		)
			: base(ide)
		{
			_logger.LogTrace("Instance created.");
			_authWsClient = authWsClient;
			this._config = config;
			this._authenticationData = authenticationData;
			_crossProcessCommunication = crossProcessCommunication;
			_diagnosticsScopeSetter = diagnosticsScopeSetter;
			_licenseAppRunner = licenseAppRunner;
			_accessTokenProvider = accessTokenProvider;
			_featureHolder = featureHolder;
		}

		/// <summary>
		/// Signs the user in and stores the received tokens.
		/// </summary>
		/// <param name="userName">The user name.</param>
		/// <param name="password">The password.</param>
		/// <param name="rememberUser">Information if the user is remembered.</param>
		/// <param name="saveCredentials">Information if the password is stored with the remembered user.</param>
		/// <returns>Task object.</returns>
		protected async Task SignInAsync2(string userName, string password, bool rememberUser, bool saveCredentials, CancellationToken cancellationToken)
		{
			_logger.LogDebug(string.Format("Accepting temporal AuthorizationCode = {0}, UseWindowsAuthentication = {1}, StoreCredentials = {2}.", userName, rememberUser, saveCredentials));

			(RefreshToken refreshToken, AccessToken accessToken) = await _authWsClient.GetTokensAsync(userName, password, cancellationToken);

			// A new status object is built rather than editing the stored one. Login comes from
			// the entered user name, while EMail and Name come from the access token the service
			// returned.
			AuthenticatedUserStatus data = new AuthenticatedUserStatus();
			AuthenticatedUserInformation userInformation = new AuthenticatedUserInformation();
			userInformation.Login = userName;
			userInformation.EMail = accessToken.Email;
			userInformation.Name = accessToken.UserName;
			data.AuthenticationInformation = userInformation;
			data.RefreshToken = refreshToken;
			data.AccessToken = accessToken;

			// These steps run only after GetTokensAsync has returned, so if that call throws,
			// storage keeps its previous status and credentials.
			_diagnosticsScopeSetter.SetUser(data.AuthenticationInformation);
			LogTokenDetails(userName, accessToken);
			_logger.LogInformation("Successfully authenticated, " + userName + ".");

			this._authenticationData.AuthenticatedUserStatus = data;

			if (rememberUser)
			{
				_logger.LogDebug("SaveCredentials: true");
			}
			else
			{
				_logger.LogDebug("SaveCredentials: false");
			}

			// Credential rules: with rememberUser false the record is null; with rememberUser true
			// and saveCredentials false only the user name is kept; with both true the password is
			// kept too. For example, ("u1", "pw", true, false) stores UserName "u1" with a null
			// Password, which the re-login check in RefreshTokensAsync then rejects.
			WindowsCredentialManagerUserCredentials windowsCredential = new WindowsCredentialManagerUserCredentials();
			if (!rememberUser)
			{
				windowsCredential = null;
			}
			else
			{
				windowsCredential.UserName = userName;
				windowsCredential.Password = saveCredentials ? password : null;
			}
			_authenticationData.UserCredentials = windowsCredential;
		}

		/// <summary>
		/// Signs the user out. The refresh token is revoked and the user status is cleared.
		/// </summary>
		/// <returns>Task object.</returns>
		public async Task SignOutAsync2(CancellationToken cancellationToken)
		{
			_logger.LogTrace("Refreshing tokens...");

			// Revocation and clearing the status only happen when a status exists. Without one,
			// the method still clears the diagnostics user, refreshes the access token and resets
			// the features.
			AuthenticatedUserStatus userStatus = _authenticationData.AuthenticatedUserStatus;
			if (userStatus != null)
			{
				if (userStatus.RefreshToken != null)
				{
					_logger.LogDebug("Current refresh token of user " + userStatus.AuthenticationInformation.Login + " is being revoked.");
					// Awaited before the status is cleared, so if RevokeTokenAsync throws, the
					// stored status remains and the cleanup steps below are skipped.
					await _authWsClient.RevokeTokenAsync(userStatus.RefreshToken, cancellationToken);
				}
				else
				{
					_logger.LogDebug("Current refresh token of user " + userStatus.AuthenticationInformation.Login + " was not available.");
				}

				_logger.LogInformation("User " + userStatus.AuthenticationInformation.Login + " has been signed out.");
				_authenticationData.AuthenticatedUserStatus = null;
			}

			_diagnosticsScopeSetter.SetUser(null);
			if (_accessTokenProvider != null)
			{
				// Uses CancellationToken.None, so the caller's token cannot cancel this step.
				await _accessTokenProvider.RefreshAccessToken(CancellationToken.None);
			}
			_featureHolder.SetFeatures(null);
		}

		/// <summary>
		/// Gets a refresh and a access tokens.
		/// If the tokens cannot be refreshed, the user is logged in again by the stored credentials or by OpenId.
		/// </summary>
		/// <returns>The refresh token and the access token.</returns>
		/// <exception cref="Exception">The user is not authorized.</exception>
		protected async Task<(RefreshToken RefreshToken, AccessToken AccessToken)> RefreshTokensAsync(CancellationToken cancellationToken)
		{
			_logger.LogDebug("Refreshing tokens.");
			// Captured and assigned inside the delegate below; the returned tuple holds whatever
			// the loop assigned last.
			RefreshToken refreshToken = null;
			AccessToken accessToken = null;

			// The whole refresh-or-relogin loop runs in the delegate given to RunExclusivelyAsync
			// with lockingMutex set, so every storage read and write below happens inside that one
			// call.
			await _crossProcessCommunication.RunExclusivelyAsync(async () =>
			{
				// The loop stops once repeat is false, which happens after a successful refresh or
				// after the OpenId path. After a stored-credentials sign-in, repeat stays true, so
				// the next pass refreshes using the refresh token that SignInAsync2 just stored.
				bool repeat = true;
				while (repeat)
				{
					bool loginRequired = false;
					AuthenticatedUserStatus userStatus = _authenticationData.AuthenticatedUserStatus;
					if (userStatus != null && userStatus.RefreshToken != null)
					{
						try
						{
							(refreshToken, accessToken) = await _authWsClient.RefreshAccessTokenAsync(userStatus.RefreshToken, cancellationToken);

							// A mismatched e-mail or name is only logged; the stored user
							// information is carried over unchanged into the new status.
							if (userStatus.AuthenticationInformation.EMail != accessToken.Email)
							{
								_logger.LogDebug("Authentication: e-mail in the access token is " + accessToken.Email + ", stored e-mail is " + userStatus.AuthenticationInformation.EMail + ".");
							}
							if (userStatus.AuthenticationInformation.Name != accessToken.UserName)
							{
								_logger.LogDebug("Authentication: user name in the access token is " + accessToken.UserName + ", stored user name is " + userStatus.AuthenticationInformation.Name + ".");
							}
							_logger.LogDebug("Refreshing token complete.");

							AuthenticatedUserStatus data = new AuthenticatedUserStatus();
							data.AuthenticationInformation = userStatus.AuthenticationInformation;
							data.RefreshToken = refreshToken;
							data.AccessToken = accessToken;
							_authenticationData.AuthenticatedUserStatus = data;

							LogTokenDetails(userStatus.AuthenticationInformation != null ? userStatus.AuthenticationInformation.Login : null, accessToken);
							repeat = false;
						}
						catch (UnauthorizedTokenException)
						{
							_logger.LogDebug("Unauthorization detected. Deleting tokens.");
							// On rejection the tokens are wiped but the user information is kept,
							// so the check below can still compare its Login with the saved user
							// name.
							AuthenticatedUserStatus data = new AuthenticatedUserStatus();
							data.AuthenticationInformation = userStatus.AuthenticationInformation;
							data.RefreshToken = null;
							data.AccessToken = null;
							_authenticationData.AuthenticatedUserStatus = data;
							loginRequired = true;
						}
					}
					else
					{
						_logger.LogDebug("Cannot refresh token. Reason: Data are not available.");
						loginRequired = true;
					}

					// After a successful refresh, repeat is already false, so continue ends the
					// loop.
					if (!loginRequired)
					{
						continue;
					}

					WindowsCredentialManagerUserCredentials credentials = _authenticationData.UserCredentials;
					// Automatic re-login needs a stored user, a credential record with a non-blank
					// user name and password, and an ordinal, case-sensitive match between Login
					// and the saved user name. If any of these fails, the OpenId path is taken.
					if (userStatus != null && userStatus.AuthenticationInformation != null && credentials != null && !string.IsNullOrWhiteSpace(credentials.UserName) &&
						!string.IsNullOrWhiteSpace(credentials.Password) && StringComparer.Ordinal.Equals(userStatus.AuthenticationInformation.Login, credentials.UserName))
					{
						_logger.LogDebug("Refresh tokens restarting login by stored credentials.");
						// Passing true for both flags keeps the same credentials stored.
						// CancellationToken.None means the caller cannot cancel this sign-in.
						await SignInAsync2(credentials.UserName, credentials.Password, true, true, CancellationToken.None);
					}
					else
					{
						_logger.LogDebug("Refresh tokens restarting login by OpenId.");
						// After the run mode is switched, the status is read again from storage.
						// Its tokens are used only if the status, refresh token and access token
						// are all present; otherwise the method throws the not-authorized message.
						_licenseAppRunner.SetLicenseMode(LicenseRunMode.AuthenticateUser);
						userStatus = _authenticationData.AuthenticatedUserStatus;
						if (userStatus == null || userStatus.RefreshToken == null || userStatus.AccessToken == null)
						{
							_logger.LogDebug("Refreshing tokens failed. The tokens are not available.");
							throw new Exception(PrideZa.Translation.Access.IdeaAccessScope.Messages.NotAuthorizedPleaseLogIn());
						}
						refreshToken = userStatus.RefreshToken;
						accessToken = userStatus.AccessToken;
						repeat = false;
					}

					// Logged on every pass that reaches this point, including the
					// stored-credentials pass that is followed by another refresh attempt.
					_logger.LogDebug("Token has been refreshed successfully.");
				}
			}, lockingMutex: true);

			return (refreshToken, accessToken);
		}
	}
}
