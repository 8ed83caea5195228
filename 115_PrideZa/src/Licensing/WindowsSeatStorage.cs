/*
 * Keeps seat tokens through the injected credential manager under two targets. The older v1 target
 * can only be loaded or cleared, while the v2 target can also be saved. Loads rebuild a SeatToken
 * from the stored string, and the logs show only its anonymized form.
 */
using PrideZa.Common.Tools;
using PrideZa.Diagnostics;
using PrideZa.License.Seat;

namespace Licensing
{
	internal class WindowsSeatStorage : ISeatStorage
	{
		IWindowsCredentialManager credentialManagement = null;
		
		/// <summary>
		/// The manager is kept as given; every method calls it, so a null one fails on first use.
		/// </summary>
		public WindowsSeatStorage(IWindowsCredentialManager credentialManagement)
		{
			this.credentialManagement = credentialManagement;
		}

		internal static readonly IIdeaLogger Logger = IdeaLogManager.GetLogger("Start", LoggerCreationOptions.AutoRegister);

		const string TOKEN_STORAGE_TARGET = "IdeaRuntime:Tokens";
		/// <summary>
		/// Both targets share the TOKEN_STORAGE_TARGET prefix; v2 appends ":v2", so the two
		/// versions are read and written independently.
		/// </summary>
		const string SEATTOKEN_STORAGE_TARGET_V1 = TOKEN_STORAGE_TARGET + ":seatToken";
		const string SEATTOKEN_STORAGE_TARGET_V2 = TOKEN_STORAGE_TARGET + ":seatToken:v2";
		private const string SEATTOKEN_STORAGE_FIELD = ":seatToken:Value";

		public SeatToken LoadSeatTokenV1()
		{
			string value = credentialManagement.GetFromFile(SEATTOKEN_STORAGE_TARGET_V1);
			// Blank or whitespace-only stored values count as absent and return null without being
			// parsed.
			if (!string.IsNullOrWhiteSpace(value))
			{
				var seatToken = new SeatToken(value);
				Logger.Debug("Got seat token {0}", seatToken.GetAnonymizedToken());
				return seatToken;
			}
			Logger.Info("Got seat token null");

			return null;
		}

		public SeatToken LoadSeatTokenV2()
		{
			string value = credentialManagement.GetFromFile(SEATTOKEN_STORAGE_TARGET_V2);
			if (!string.IsNullOrWhiteSpace(value))
			{
				var seatToken = new SeatToken(value);
				Logger.Debug("Got seat token {0}", seatToken.GetAnonymizedToken());
				return seatToken;
			}
			Logger.Info("Got seat token null");

			return null;
		}

		public void ClearSeatTokenV1()
		{
			Logger.Info("Clear seat token");
			credentialManagement.SaveInFile(SEATTOKEN_STORAGE_TARGET_V1, SEATTOKEN_STORAGE_FIELD, string.Empty, null);
		}

		public void SaveSeatTokenV2(SeatToken seatToken)
		{
			if (seatToken != null)
			{
				Logger.Debug("Save seat token {0}", seatToken.GetAnonymizedToken());
				// The original token string is written, not the anonymized one, so LoadSeatTokenV2
				// can rebuild the same token.
				credentialManagement.SaveInFile(SEATTOKEN_STORAGE_TARGET_V2, SEATTOKEN_STORAGE_FIELD, string.Empty, seatToken.OriginalTokenString);
			}
			else
			{
				// A null token writes a null value under the same field, mirroring
				// ClearSeatTokenV1 for v1.
				Logger.Info("Clear seat token");
				credentialManagement.SaveInFile(SEATTOKEN_STORAGE_TARGET_V2, SEATTOKEN_STORAGE_FIELD, string.Empty, null);
			}
		}
	}
}
