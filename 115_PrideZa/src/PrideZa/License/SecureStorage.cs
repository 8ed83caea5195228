/*
 * Keeps two token strings in the Windows Credential Manager through the CredentialManagement
 * Credential type, one entry per target name fixed in the constructor. Every get and set builds
 * its own Credential, loads the entry by target and disposes it in a finally block, so nothing is
 * cached between calls. Getters turn a missing or empty password into null. Setters update an
 * existing entry, create one on the first save, and delete it when given null.
 */
using System;
using CredentialManagement;
using PrideZa.Diagnostics;
using Newtonsoft.Json;

namespace PrideZa.License
{
	public class SecureStorage : IIdeaLicenseStatusStorage
	{
		internal static readonly IIdeaLogger logger = LoggerFactory.CreateLogger("PrideZa.License.SecureStorage", LoggerCreationOptions.Lazy);
		private readonly string RefreshTokenTarget;
		private readonly string SeatReservationTokenTarget;

		public SecureStorage(bool developer = false)
		{
			logger.LogInformation("SecureStorage:");

			if (developer)
			{
				RefreshTokenTarget = $"refresh_token_dev_{System.Security.Principal.WindowsIdentity.GetCurrent().Name}";
			}
			else
			{
				RefreshTokenTarget = "refresh_token";
			}

			if (developer)
			{

				SeatReservationTokenTarget = $"seat_reservation_dev_{System.Security.Principal.WindowsIdentity.GetCurrent().Name}";
			}
			else
			{
				SeatReservationTokenTarget = "seat_reservation";
			}

			logger.LogInformation($"developer:{developer}");
		}

		/// <summary>
		/// Gets or sets the refresh token.
		/// </summary>
		public string RefreshToken
		{
			get
			{
				var credentialGet = new Credential();
				try
				{
					credentialGet.Target = RefreshTokenTarget;
					// The result of Load is not used here; a missing entry and one stored with an
					// empty password both come back as null through the emptiness check below.
					bool hasValue = credentialGet.Load();

					if (string.IsNullOrEmpty(credentialGet.Password))
					{
						logger.LogInformation("no value");
						return null;
					}
					else
					{
						// Only a masked form is logged: E followed by the last six characters, so
						// the ten-character token abcdefghij logs Eefghij, and a token of six
						// characters or fewer logs just E.
						string value = $"E{(credentialGet.Password.Length > 6 ? credentialGet.Password.Substring(credentialGet.Password.Length-6) : "")}";
						logger.LogInformation($"getting value {value}...");

						return credentialGet.Password;
					}
				}
				finally
				{
					if (credentialGet != null)
					{
						((IDisposable)credentialGet).Dispose();
					}
				}
			}
			set
			{
				var credential = new Credential();
				try
				{
					credential.Target = RefreshTokenTarget;
					bool hasValue = credential.Load();

					// Load reports whether an entry already exists under this target, which
					// decides between updating or deleting it and creating a new one.
					if (hasValue)
					{
						if (value == null)
						{
							bool success = credential.Delete();
							logger.LogInformation($"credential.Delete:");
							return;                           
						}

						credential.Password = value;
						credential.Save();

						string valueText = $"E{(credential.Password.Length > 6 ? credential.Password.Substring(credential.Password.Length - 6) : "")}";
						logger.LogInformation($"credential.Save: {valueText}...");
					}
					else
					{
						// With no stored entry, null needs no deletion, so nothing is written.
						if (value is null)
						{
							logger.LogInformation($"setting value to null");
							return;
						}

						// A new entry gets all its fields before the first Save: a generic type,
						// local-computer persistence, a fixed user name and a description.
						credential.Description = "license token";
						credential.PersistanceType = PersistanceType.LocalComputer;
						credential.Type = CredentialType.Generic;
						credential.Username = "prideza";
						credential.Password = value;
						bool success = credential.Save();

						string valueText = $"E{(credential.Password.Length > 6 ? credential.Password.Substring(credential.Password.Length - 6) : "")}";
						logger.LogInformation($"!first credential.Save: {valueText}...");
					}
				}
				finally
				{
					if (credential != null)
					{
						((IDisposable)credential).Dispose();
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the seat reservation token.
		/// </summary>
		public string SeatReservationToken
		{
			get
			{
				var credentialGet = new Credential();
				try
				{
					credentialGet.Target = SeatReservationTokenTarget;
					bool hasValue = credentialGet.Load();
					// Logs only whether a value exists, never any characters of the token.
					logger.LogInformation($"value: {(string.IsNullOrEmpty(credentialGet.Password) ? "" : "***")}");

					if (string.IsNullOrEmpty(credentialGet.Password))
						return null;
					else
						return credentialGet.Password;
				}
				finally
				{
					if (credentialGet != null)
					{
						((IDisposable)credentialGet).Dispose();
					}
				}
			}
			set
			{
				var credential = new Credential();
				try
				{
					credential.Target = SeatReservationTokenTarget;
					bool hasValue = credential.Load();

					if (hasValue)
					{
						if (value == null)
						{
							bool success = credential.Delete();
							logger.LogInformation($"credential.Delete:");
							return;
						}

						credential.Password = value;
						bool successUpdate = credential.Save();
						logger.LogInformation($"credential.Save: ***");
					}
					else
					{
						if (value is null)
						{
							return;
						}

						credential.Description = "license token";
						credential.PersistanceType = PersistanceType.LocalComputer;
						credential.Type = CredentialType.Generic;
						credential.Username = "prideza";
						credential.Password = value;
						bool success = credential.Save();
						logger.LogInformation($"credential.Save: ***");
					}
				}
				finally
				{
					if (credential != null)
					{
						((IDisposable)credential).Dispose();
					}
				}
			}
		}
	}
}
