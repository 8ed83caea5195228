/*
 * Keeps a signed-in user's status and a separate set of user credentials in entries reached
 * through an injected credential manager. LoadAuthenticatedUserStatus reads a machine-scoped entry
 * whose password field holds JSON with ids and tokens, rebuilds the status from it, and turns any
 * failure into null. SaveAuthenticatedUserStatus writes the same shape back, or null when given
 * null. LoadStoredUserCredentials and SaveStoredUserCredentials work on a user-scoped entry
 * instead. Both load methods look under the current name first; if nothing is there, an entry
 * found under an older name is copied to the current name and the older one is cleared, so this
 * move happens once, on the first read.
 */
using System;
using PrideZa.Common;
using IdeaLoggerFactory = PrideZa.Common.IdeaLoggerFactory;
using PrideZa.Common.Tools;
using PrideZa.Diagnostics;
using PrideZa.License;
using PrideZa.License.Auth;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Licensing
{
    internal class WindowsCredentialAuthenticationStorage : IAuthenticationStorage
    {
        /// <summary>
        /// Every read and write in this class goes through this manager; it is set only in the
        /// constructor and never checked for null here.
        /// </summary>
        private IWindowsCredentialManager credentialManager;

        public WindowsCredentialAuthenticationStorage(IWindowsCredentialManager credentialManager)
        {
            this.credentialManager = credentialManager;
        }

        private static readonly IIdeaLogger logger = IdeaLoggerFactory.CreateLogger(typeof(WindowsCredentialAuthenticationStorage), LoggerCreationOptions.Static);
        /// <summary>
        /// Machine-scoped name shared by LoadAuthenticatedUserStatus and
        /// SaveAuthenticatedUserStatus; changing it alone would hide statuses already stored.
        /// </summary>
        private static readonly string credentialName = "PrideZaUserLoginCredentialsVault";
        /// <summary>
        /// User-scoped name used by LoadStoredUserCredentials and SaveStoredUserCredentials.
        /// </summary>
        private static readonly string nalp_credential_name = "PrideZaUserLoginCredentialsName";
        /// <summary>
        /// The next two names are only read during migration and then cleared.
        /// </summary>
        private static readonly string credentialName_obsolete_21_1_1 = "PRIDEZA_AUTH";
        private static readonly string credentialName_obsolete_21_1_4 = "PrideZa";
        /// <summary>
        /// This name is never read here; it is only cleared during the machine-entry migration.
        /// </summary>
        private static readonly string credentialNameLicenseService = "PridezaLicenseService";

        public AuthenticatedUserStatus LoadAuthenticatedUserStatus()
        {
            try
            {
                WindowsCredentialManagerUserCredentials? storedMachineUserCredential = credentialManager.LoadForMachine(credentialName);
                if (storedMachineUserCredential is null)
                {
                    // migration to new machine credentials:
                    storedMachineUserCredential = credentialManager.LoadForMachine(credentialName_obsolete_21_1_1);

                    if (storedMachineUserCredential != null)
                    {
                        logger.LogInformation(nameof(LoadAuthenticatedUserStatus) + " - Storing user credentials to new machine credential.");
                        credentialManager.WriteForMachine(credentialName, storedMachineUserCredential);

                        // Writing null is how entries are removed, the same way
                        // SaveAuthenticatedUserStatus clears its entry. Clearing the older name
                        // after the copy means later loads find only the current name.
                        credentialManager.WriteForMachine(credentialName_obsolete_21_1_1, null);
                        credentialManager.WriteForUser(credentialNameLicenseService, null);
                    }
                }
                // Reached when neither the current nor the older machine name held an entry.
                if (storedMachineUserCredential == null)
                {
                    logger.LogTrace(nameof(LoadAuthenticatedUserStatus) + " - Unable to load credentials - null columns");
                    return null;
                }

                // The password field holds the JSON written by SaveAuthenticatedUserStatus.
                // Malformed JSON throws, and the catch below turns that into null.
                StoredAuthenticationData? serializable = JsonSerializer.Deserialize<StoredAuthenticationData>(storedMachineUserCredential.Password);

                AuthenticatedUserInformation authenticatedUserInformation = new();
                // The user name comes from the credential's own user name field, not from the
                // JSON, because the save method stores it there.
                authenticatedUserInformation.UserName = storedMachineUserCredential.UserName;
                authenticatedUserInformation.UserNalpId = serializable.UserNalpId;
                authenticatedUserInformation.LicenseId = serializable.LicenseId;

                RefreshToken? refreshToken = null;
                string normalizedRefreshToken = null;
                // Save writes an empty string for a missing token, so empty maps back to a null
                // token and a round trip keeps it absent. The log gets only a placeholder, never
                // the token text.
                if (string.IsNullOrEmpty(serializable.RefreshToken) == false)
                {
                    refreshToken = new RefreshToken(serializable.RefreshToken);
                    normalizedRefreshToken = "<hidden>";
                }
                else
                {
                    normalizedRefreshToken = string.Empty;
                }

                AccessToken? accessToken = null;
                string normalizedAccessToken = null;
                if (string.IsNullOrEmpty(serializable.AccessToken) == false)
                {
                    accessToken = new AccessToken(serializable.AccessToken);
                    normalizedAccessToken = "<hidden>";
                }
                else
                {
                    normalizedAccessToken = string.Empty;
                }

                // Tokens appear in this trace only as "<hidden>" or empty. Email is not restored
                // from storage, so it shows whatever the new object holds.
                logger.LogTrace(String.Concat(
                    nameof(LoadAuthenticatedUserStatus),
                    " - Credentials loaded, ",
                    $"UserName: {authenticatedUserInformation.UserName}, ",
                    $"Email: {authenticatedUserInformation.Email}, ",
                    $"UserNalpId: {authenticatedUserInformation.UserNalpId}, ",
                    $"LicenseId: {authenticatedUserInformation.LicenseId}, ",
                    $"RefreshToken: {normalizedRefreshToken}, ",
                    $"AccessToken: {normalizedAccessToken}"
                    )
                );


                AuthenticatedUserStatus status = new()
                {
                    AuthenticatedUserInformation = authenticatedUserInformation,
                    RefreshToken = refreshToken,
                    AccessToken = accessToken
                };

                return status;
            }
            catch (Exception ex)
            {
                // Any exception, whether from the manager, deserialization or a token constructor,
                // returns the same null as a missing entry, so callers cannot tell the two cases
                // apart.
                logger.LogTrace($"{nameof(LoadAuthenticatedUserStatus)} - Exception encountered: {ex.Message}");
                return null;
            }
        }

        public void SaveAuthenticatedUserStatus(AuthenticatedUserStatus authenticatedUserStatus)
        {
            // Stays null when the status is null, so the single write at the end removes the
            // entry.
            WindowsCredentialManagerUserCredentials storedMachineUserCredentials = null;
            if (authenticatedUserStatus is not null)
            {

                // A missing token is stored as an empty string rather than null. The load method
                // treats both as absent.
                string normalizedRefreshToken = string.Empty;
                string normalizedRefreshTokenToLog = null;
                if ((authenticatedUserStatus.RefreshToken) != null)
                {
                    normalizedRefreshToken = (authenticatedUserStatus.RefreshToken).Value;
                    normalizedRefreshTokenToLog = "<hidden>";
                }
                else
                {
                    normalizedRefreshTokenToLog = string.Empty;
                }

                string normalizedAccessToken = string.Empty;
                string normalizedAccessTokenToLog = null;
                if (authenticatedUserStatus.AccessToken != null)
                {
                    normalizedAccessToken = (authenticatedUserStatus.AccessToken).Value;
                    normalizedAccessTokenToLog = "<hidden>";
                }
                else
                {
                    normalizedAccessTokenToLog = string.Empty;
                }


                logger.LogTrace(String.Concat(
                    nameof(SaveAuthenticatedUserStatus),
                    " - Credentials saved, ",
                    $"UserName: {authenticatedUserStatus.AuthenticatedUserInformation.UserName}, ",
                    $"Email: {authenticatedUserStatus.AuthenticatedUserInformation.Email}, ",
                    $"UserNalpId: {authenticatedUserStatus.AuthenticatedUserInformation.UserNalpId}, ",
                    $"LicenseId: {authenticatedUserStatus.AuthenticatedUserInformation.LicenseId}, ",
                    $"RefreshToken: {normalizedRefreshTokenToLog}, ",
                    $"AccessToken: {normalizedAccessTokenToLog}"
                    )
                );

                // Only the two ids and the two tokens go into the JSON. The user name goes into
                // the credential's user name field and Email is not stored at all.
                StoredAuthenticationData serializable = new StoredAuthenticationData
                {
                    UserNalpId = authenticatedUserStatus.AuthenticatedUserInformation.UserNalpId,
                    LicenseId = authenticatedUserStatus.AuthenticatedUserInformation.LicenseId,
                    RefreshToken = normalizedRefreshToken,
                    AccessToken = normalizedAccessToken
                };

                // Do not store more data that needed, since this is vulnerable
                storedMachineUserCredentials = new WindowsCredentialManagerUserCredentials();
                storedMachineUserCredentials.UserName = authenticatedUserStatus.AuthenticatedUserInformation.UserName;
                storedMachineUserCredentials.Password = JsonSerializer.Serialize(serializable);

            }
            else
            {
                logger.LogTrace($"{nameof(SaveAuthenticatedUserStatus)} - authenticatedUserStatus is null, removing the data");
            }

            // One write covers both branches: either the serialized status or null to remove it.
            credentialManager.WriteForMachine(credentialName, storedMachineUserCredentials);
        }


        public WindowsCredentialManagerUserCredentials LoadStoredUserCredentials()
        {
            // Same migration pattern as the machine entry, but under user scope. Returns null when
            // neither name has an entry.
            var storedUserCredentials = credentialManager.LoadForUser(nalp_credential_name);
            if (storedUserCredentials is null)
            {
                // migration to new user credentials:
                storedUserCredentials = credentialManager.LoadForUser(credentialName_obsolete_21_1_4);

                if (storedUserCredentials is not null)
                {
                    logger.LogInformation(nameof(LoadStoredUserCredentials) + " - Storing user credentials to new user credential.");
                    credentialManager.WriteForUser(nalp_credential_name, storedUserCredentials);

                    // Clears the older user-scoped name so the copy happens only once.
                    credentialManager.WriteForUser(credentialName_obsolete_21_1_4, null);
                }
            }

            return storedUserCredentials;
        }

        public void SaveStoredUserCredentials(WindowsCredentialManagerUserCredentials storedUserCredentials)
        {
            // Writes straight to the current name; no migration or logging happens on save.
            credentialManager.WriteForUser(nalp_credential_name, storedUserCredentials);
        }

        /// <summary>
        /// Private JSON shape stored in the password field. Its property names are the JSON keys,
        /// so renaming one stops existing entries from filling that property.
        /// </summary>
        private class StoredAuthenticationData
        {
            /// <summary>
            /// Deserialization uses this parameterless constructor and then fills the properties
            /// through their setters.
            /// </summary>
            [JsonConstructor]
            public StoredAuthenticationData() { }
            public string UserNalpId { get; set; }
            public string LicenseId { get; set; }
            public string RefreshToken { get; set; }
            public string AccessToken { get; set; }
        }
    }
}
