/*
 * Reads and writes generic entries in the Windows Credential Manager through the
 * CredentialManagement Credential type, keyed by a target name. LoadCredential returns the stored
 * username and password, or null when the entry is missing or loading throws. SaveCredential first
 * loads the entry only to learn whether it exists. Non-null credentials are then saved, and null
 * credentials delete an existing entry. Every step is logged with the password masked.
 */
using PrideZa.Common.Tools;
using PrideZa.Diagnostics;
using System;
using CredentialManagement;

namespace PrideZa.WindowsTools
{
    /// <summary>
    /// Implementation of <see cref="IWindowsCredentialManager"/>.
    /// </summary>
    public class WindowsCredentialManager : IWindowsCredentialManager
    {
        /// <summary>
        /// The logger is static, so all instances share it, and every message names the target.
        /// </summary>
        private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("license.tools.credendialmanager");

        /// <inheritdoc/>
        public WindowsCredentialManagerUserCredentials LoadCredential(string target)
        {
            ideaLogger.LogTrace($"Loading of credential '{target}'...");

            try
            {
                Credential credential = new()
                {
                    Target = target,
                };
                // The using covers the early returns inside it, so the credential is disposed on
                // every path.
                using (credential)
                {
                    if (credential.Load())
                    {
                        // The username is logged in full, but the password only as '***' or null,
                        // so the secret never reaches the log.
                        ideaLogger.LogDebug($"Loaded values of credential '{target}': username = " +
                            (credential.Username == null ? "null" : $"'{credential.Username}'") +
                            ", password = " +
                            (credential.Password == null ? "null" : $"'***'"));

                        return new WindowsCredentialManagerUserCredentials()
                        {
                            Username = credential.Username,
                            Password = credential.Password,
                        };
                    }
                    else
                    {
                        ideaLogger.LogDebug($"Credential '{target}' was not found on loading.");

                        // There are admissible situations when credential was not saved previously.
                        return null;
                    }
                }
            }
            catch (Exception error)
            {
                // Any exception, from Load or from reading its properties, turns into null.
                // Callers therefore cannot tell a failed load from an absent entry.
                ideaLogger.LogDebug($"Loading of credential '{target}' failed with error '{error.Message}'. Handling as inexistent.");

                // We will hanle credential access failure same as if credential is inexistent.
                // There are admissible situations when credential was not saved previously
                // and admissible situations that errors appear on loading.
                // A failure on loading credential is not considered as general failure since
                // the credential is considered optional by actual logics of calling code.
                return null;
            }
        }

        /// <inheritdoc/>
        public void SaveCredential(string target, string description, WindowsCredentialManagerUserCredentials userCredentials)
        {
            ideaLogger.LogDebug($"Storing values of credential '{target}': description = '{description}', username = " +
                (userCredentials == null || userCredentials.Username == null ? "null" : $"'{userCredentials.Username}'") +
                ", password = " +
                (userCredentials == null || userCredentials.Password == null ? "null" : $"'***'") + "...");

            Credential credential = new()
            {
                Target = target
            };
            using (credential)
            {
                // The load result is used only to choose the path below. For example, with null
                // userCredentials and no stored entry, nothing is written and only the skip trace
                // is logged.
                bool loaded = credential.Load();
                if (loaded)
                {
                    ideaLogger.LogTrace($"Credential '{target}' exists in store.");
                }
                else
                {
                    ideaLogger.LogTrace($"Credential '{target}' does not exist in store.");
                }

                if (userCredentials != null)
                {
                    // Save or update.
                    credential.Username = userCredentials.Username;
                    credential.Password = userCredentials.Password;
                    credential.Description = description;
                    credential.PersistanceType = PersistanceType.LocalComputer;
                    credential.Type = CredentialType.Generic;

                    // Unlike loading, a failure in Save or Delete is not caught here and
                    // propagates to the caller.
                    credential.Save();
                    ideaLogger.LogTrace($"Credential '{target}' was stored.");
                }
                else
                {
                    // Delete if was present.
                    if (loaded)
                    {
                        // Delete is attempted only when Load found the entry, so an absent target
                        // is never deleted.
                        credential.Delete();
                        ideaLogger.LogTrace($"Credential '{target}' was deleted.");
                    }
                    else
                    {
                        ideaLogger.LogTrace($"Credential '{target}' deletion was skipped.");
                    }
                }
            }
        }
    }
}
