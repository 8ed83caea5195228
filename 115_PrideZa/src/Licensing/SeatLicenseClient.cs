/*
 * Manages the seat token that licenses this machine for the signed-in user. The stored token is
 * checked for signature, subject, hardware fingerprint and time window. A token that fails is
 * cleared, and for some failures it is also released through the account web service. A token
 * found only in persisted storage is released and removed rather than reused. Features from a
 * token are written into the data carrier's registry values. Releasing clears storage, removes
 * keys 1001 through 1060 and signals logout to other processes.
 */
using PrideZa.Diagnostics;
using PrideZa.License.Auth;
using PrideZa.License.Seat;
using PrideZa.License.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Licensing;

internal class SeatLicenseClient : TokenLoggingBase
{
	private static readonly IIdeaLogger logger = LogManager.CreateLogger("PrideZa.License", LoggerCreationOptions.Layout);

	/// <summary>
	/// Grace period: a token still passes the expiry check until five minutes after
	/// SeatTokenValidTo.
	/// </summary>
	private static readonly TimeSpan AssumeLoggedOutAfterElapseTime = TimeSpan.FromMinutes(5.0);

	/// <summary>
	/// A token whose issue time lies up to five minutes ahead of now still passes.
	/// </summary>
	private static readonly TimeSpan AssumeLoggedInAgainAfterElapseTime = TimeSpan.FromMinutes(5.0);

	private readonly IAccountApiWebServiceClient accountApiWebServiceClient;

	private readonly ISeatStorage seatStorage;

	private readonly IHardwareIdGetter hardwareIdGetter;

	private readonly ICrossProcessCommunication crossProcessCommunication;

	private readonly IJwtSignatureChecker jwtSignatureChecker;

	private readonly IAuthenticationInformationProvider authenticationInformationProvider;

	private readonly ITimeProvider timeProvider;

	private readonly IDataCarrier dataCarrier;

	public SeatLicenseClient(IAccountApiWebServiceClient accountApiWebServiceClient, ISeatStorage seatStorage, IHardwareIdGetter hardwareIdGetter, ICrossProcessCommunication crossProcessCommunication, IJwtSignatureChecker jwtSignatureChecker, IAuthenticationInformationProvider authenticationInformationProvider, ITimeProvider timeProvider, IDataCarrier dataCarrier)
		: base(dataCarrier)
	{
		this.accountApiWebServiceClient = accountApiWebServiceClient;
		this.seatStorage = seatStorage;
		this.hardwareIdGetter = hardwareIdGetter;
		this.crossProcessCommunication = crossProcessCommunication;
		this.jwtSignatureChecker = jwtSignatureChecker;
		this.authenticationInformationProvider = authenticationInformationProvider;
		this.timeProvider = timeProvider;
		this.dataCarrier = dataCarrier;
	}

	/// <summary>
	/// Returns the stored token once it verifies, or null when none is stored or verification
	/// fails. Each failure path also clears the stored token, so the next call starts from an empty
	/// slot.
	/// </summary>
	protected async Task<SeatToken> AcquireSeatTokenAsync(CancellationToken cancellationToken)
	{
		SeatToken token = null;
		try
		{
			logger.Debug("Looking for the stored seat token.");
			token = this.seatStorage.SeatToken;
			if (token == null)
			{
				logger.Debug("No seat token is stored, looking for a token left behind.");
				// Only a persisted copy exists: it is released and dropped without being verified,
				// and the call still returns null.
				token = this.seatStorage.PersistedSeatToken;
				if (token != null)
				{
					logger.Debug("Token left behind found, releasing it.");
					try
					{
						await this.ReleaseSeatTokenAsync(token, cancellationToken);
						// Removal happens only when the release call returns, so a release that
						// throws leaves the persisted token for a later attempt.
						this.seatStorage.RemovePersistedSeatToken();
					}
					catch (Exception ex)
					{
						logger.Warning("Unable to release the token left behind.", ex);
					}
				}
				// With no usable token, the feature keys are cleared.
				this.ReportFeatureUsage();
				return null;
			}
			logger.WriteLine("Token {0} found", new object[1] { token.Id });
			await this.VerifySeatTokenAsync(token, cancellationToken);
			return await Task.FromResult(token);
		}
		catch (InvalidTokenException ex2)
		{
			logger.Error("Unable to use token {0}: '" + ex2.GetExceptionWithAllInnerMessages() + "'", new object[1] { token.Id });
			// In VerifySeatTokenAsync, only the expiry and issue-time checks use ReleaseToken and
			// so contact the server. The user, subject and fingerprint checks use DisposeToken and
			// only drop the token locally.
			if (ex2.Type == InvalidTokenRecoveryType.ReleaseToken)
			{
				await this.ReleaseSeatTokenAsync(token, cancellationToken);
			}
			this.seatStorage.SeatToken = null;
			return null;
		}
		catch (Exception ex3)
		{
			// Any other error is treated the same as having no token.
			logger.Debug("Exception during token checking: '" + ex3.GetExceptionWithAllInnerMessages() + "'");
			this.seatStorage.SeatToken = null;
			return null;
		}
	}

	/// <summary>
	/// Throws InvalidTokenException at the first failing check. The checks run in this order:
	/// signature, user information, subject, hardware fingerprint, expiry, issue time.
	/// </summary>
	protected async Task VerifySeatTokenAsync(SeatToken seatToken, CancellationToken cancellationToken)
	{
		this.jwtSignatureChecker.Check(seatToken);
		AuthenticatedUserInformation userInformation = this.authenticationInformationProvider.GetAuthenticatedUserInformation();
		if (userInformation == null)
		{
			logger.Debug("Information about the authenticated user is not available.");
			throw new InvalidTokenException("Unable to check revocation, token assumed revoked.", InvalidTokenRecoveryType.DisposeToken, seatToken);
		}
		if (seatToken.Subject != userInformation.Subject)
		{
			logger.Debug("Token subject '" + seatToken.Subject + "', token: '" + seatToken.Id + "' does not match the authenticated user '" + userInformation.Subject + "'");
			throw new InvalidTokenException("Checked token subject does not match with the authenticated user.", InvalidTokenRecoveryType.DisposeToken, seatToken);
		}
		string requestedHardwareHash = await this.hardwareIdGetter.GetHardwareId();
		if (seatToken.HardwareFingerprint != requestedHardwareHash)
		{
			logger.Debug("Hardware fingerprint '" + seatToken.HardwareFingerprint + "', token: '" + seatToken.Id + "' does not match the requested hardware hash '" + requestedHardwareHash + "'");
			throw new InvalidTokenException("Hardware fingerprint is not valid.", InvalidTokenRecoveryType.DisposeToken, seatToken);
		}
		DateTime now = this.timeProvider.UtcNow;
		// Example: valid to 12:00, now 12:04 passes; now 12:06 exceeds 12:05 and fails.
		if (now > seatToken.SeatTokenValidTo.Add(AssumeLoggedOutAfterElapseTime))
		{
			logger.Debug(string.Format("Token {0} is expired, now: {1}, valid to: {2}", seatToken.Id, now, seatToken.SeatTokenValidTo));
			throw new InvalidTokenException("Token is expired.", InvalidTokenRecoveryType.ReleaseToken, seatToken);
		}
		// Example: issued at 12:10, now 12:06 passes because 12:05 is not after 12:06; now 12:04
		// fails.
		if (seatToken.GetTokenIssuedAt().Subtract(AssumeLoggedInAgainAfterElapseTime) > now)
		{
			logger.Debug(string.Format("Token {0} is not valid yet, now: {1}, issued at: {2}", seatToken.Id, now, seatToken.GetTokenIssuedAt()));
			throw new InvalidTokenException("Token is obsolete.", InvalidTokenRecoveryType.ReleaseToken, seatToken);
		}
		await Task.CompletedTask;
	}

	protected void ValidateFeaturesNotPresent(List<IFeature> features, FeatureId[] requiredFeatures)
	{
		// Throws unless at least one of the user's features appears in requiredFeatures; an empty
		// features list or an empty requiredFeatures array therefore always throws.
		if (!features.Where((IFeature f) =>
		{
			bool found = requiredFeatures.Contains(f.FeatureId);
			if (found)
			{
				logger.Debug(string.Format("Required feature '{0}' found", f.FeatureId));
			}
			return found;
		}).Any())
		{
			logger.Debug("License does not contain any required feature, requiredFeatures: ('" + string.Join(", ", requiredFeatures) + "'), userFeatures: '" + string.Join(", ", features.Select((IFeature f) => f.FeatureId)) + "'");
			throw new Exception("No required feature found in the license.");
		}
	}

	protected void UpdateFeatureCounters(SeatToken seatToken)
	{
		bool isTrial = false;
		// Features is dereferenced without a null check, so a token without features throws here.
		foreach (FeatureId item in seatToken.Features!)
		{
			try
			{
				// Each launcher value v sets key 1000 + v to 1u, so value 5 sets key 1005. A
				// failure for one feature is logged and the remaining features are still
				// processed.
				foreach (int item2 in item.GetFeatureDefinition().AppLauncherLicenceValues)
				{
					this.dataCarrier.RegistryValues[InvokeCodeProvider(() => 1000) + item2] = 1u;
				}
			}
			catch (Exception ex)
			{
				logger.Error(string.Format("Failed to assign feature value for feature '{0}'", item), ex);
			}
			if (item == FeatureId.Edu)
			{
				this.dataCarrier.RegistryValues[InvokeCodeProvider(() => 875)] = true;
			}
			else if (item == FeatureId.Trial)
			{
				this.dataCarrier.RegistryValues[InvokeCodeProvider(() => 874)] = true;
				isTrial = true;
			}
		}
		// Written once after the loop: 2 when any feature was Trial, otherwise 1.
		this.dataCarrier.RegistryValues[InvokeCodeProvider(() => 860)] = (isTrial ? 2 : 1);
	}

	protected void ReportFeatureUsage()
	{
		// Removes keys 1001 through 1060 inclusive; removing a key that is absent is harmless for
		// the loop.
		for (int i = InvokeCodeProvider(() => 1001); i <= InvokeCodeProvider(() => 1060); i++)
		{
			this.dataCarrier.RegistryValues.Remove(i);
		}
	}

	protected async Task StoreTokenAsync(SeatToken seatToken, CancellationToken cancellationToken)
	{
		// Verification runs before the assignment, so an invalid token throws and storage keeps
		// its previous value.
		await this.VerifySeatTokenAsync(seatToken, cancellationToken);
		logger.WriteLine("Token {0} stored", new object[1] { seatToken.Id });
		this.seatStorage.SeatToken = seatToken;
	}

	protected async Task ReleaseSeatTokenAsync(SeatToken seatToken, CancellationToken cancellationToken)
	{
		// Null is accepted so that callers can pass AcquireSeatTokenAsync's result directly.
		if (seatToken == null)
		{
			logger.Debug("No token to release.");
			return;
		}
		try
		{
			logger.WriteLine("Releasing token of {0}", new object[1] { seatToken.Email });
			await this.accountApiWebServiceClient.ReleaseSeatToken(seatToken, cancellationToken);
			logger.WriteLine("Token {0} released", new object[1] { seatToken.Id });
		}
		catch (InvalidTokenException ex)
		{
			logger.Error("Token {0} cannot be released: '" + ex.GetExceptionWithAllInnerMessages() + "'", new object[1] { seatToken.Id });
		}
		catch (Exception ex2)
		{
			logger.Error("Exception during releasing token {0}: '" + ex2.GetExceptionWithAllInnerMessages() + "'", new object[1] { seatToken.Id });
			throw;
		}
		this.seatStorage.SeatToken = null;
		this.ReportFeatureUsage();
		this.crossProcessCommunication.SetLoggedOut();
	}

	protected async Task RunEmbeddedModeAsync(CancellationToken cancellationToken, EmbeddedOperationMode embeddedOperationMode)
	{
		// Acquire and release run together under ExecuteExclusively, with its flag true only in
		// StandaloneMode. Any valid token is handed back as soon as it has been found.
		await this.crossProcessCommunication.ExecuteExclusively(async () =>
		{
			SeatToken seatToken = await this.AcquireSeatTokenAsync(cancellationToken);
			await this.ReleaseSeatTokenAsync(seatToken, cancellationToken);
		}, embeddedOperationMode == EmbeddedOperationMode.StandaloneMode);
	}

	protected static int InvokeCodeProvider(Func<int> codeProvider)
	{
		return codeProvider();
	}
}
