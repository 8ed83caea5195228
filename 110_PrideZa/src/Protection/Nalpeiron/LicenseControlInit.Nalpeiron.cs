/*
 * Maps integer error codes to a severity and an encoded resource key, and turns them into
 * user-facing messages. The table is built lazily by InitMessages on the first lookup.
 * GetUserMessage decodes the key with StringEncoder and fetches the text from the Resources
 * resource manager. An unknown code yields a fixed placeholder text, or a null severity from
 * GetSeverityMessage.
 */
using System;
using System.Collections.Generic;
using SyneLin.LTools;
using CI.Common;
using PrideZa.Translation;

namespace PrideZa.Protection.Nalpeiron {
    /// <summary>
    /// Nalpeiron error messages helper 
    /// </summary>
    internal static class ErrorMessageHelper {
        /// <summary>
        /// Stays null until InitMessages fills it. Each entry pairs a severity with an encoded
        /// resource key, not with the message text.
        /// </summary>
        private static Dictionary<int, Tuple<Severity, string>> messages;

        /// <summary>
        /// Only forwards to OSHelper.GetHashCodeOfString, giving an int for a message string.
        /// </summary>
        internal static int GetHashCode(string errorMessage) {
            return CI.Common.OSHelper.GetHashCodeOfString(errorMessage);
        }

        /// <summary>
        /// A known code gives the resource string for the decoded key, which ResourceManager
        /// returns as null if the resource does not exist; an unknown code gives the fixed fallback
        /// text.
        /// </summary>
        internal static string GetUserMessage(int exitCode) {
            InitMessages();

            if (messages.TryGetValue(exitCode, out Tuple<Severity, string> message)) {
                StringEncoder encoder = new StringEncoder();
                return Resources.ResourceManager.GetString(encoder.Decrypt(message.Item2, 25, '\0'));
            }

            return @"*Unknown error*";
        }

        /// <summary>
        /// Returns null rather than a default severity when the code is not in the table, so
        /// callers can tell the two apart.
        /// </summary>
        internal static Severity? GetSeverityMessage(int exitCode) {
            InitMessages();

            if (messages.TryGetValue(exitCode, out Tuple<Severity, string> message)) {
                return message.Item1;
            } else {
                return null;
            }
        }

        private static void InitMessages() {
            // Later calls return at once, so the table is built a single time and reused.
            if (messages != null) {
                return;
            }

            // Several codes share an identical encoded key and so give the same message, for
            // example 915063231 and 1762439850. Only Error and Information severities occur in
            // this table.
            messages = new Dictionary<int, Tuple<Severity, string>>() {
            {-260007551, Tuple.Create<Severity, string>(Severity.Error, @"4A1A541C5C1E4F2062224C244B2649284C2A482C592E46305E325D3461365E38543A5E3C593E704034423744")},
            {269678038, Tuple.Create<Severity, string>(Severity.Information, @"571A481C511E532048224024402649285A2A4E2C682E573041325A34473652385D3A")},
            {1685651705, Tuple.Create<Severity, string>(Severity.Error, @"5A1A741C701E722040224D2441267328402A462C482E4B307E3246344136")},
            {-1000616430, Tuple.Create<Severity, string>(Severity.Information, @"571A741C691E5A204F22422447264B284C2A4F2C622E5D307032453454365E38553A5A3C5F3E534024421344374628482D4A3E4C2E4E3B502252")},
            {-1609701163, Tuple.Create<Severity, string>(Severity.Information, @"551A721C7E1E51204E225724632648285C2A452C492E")},
            {915063231, Tuple.Create<Severity, string>(Severity.Information, @"571A741C691E5C205422512457264228472A5F2C7F2E4A305D325634543644385C3A")},
            {1762439850, Tuple.Create<Severity, string>(Severity.Information, @"571A741C691E5C205422512457264228472A5F2C7F2E4A305D325634543644385C3A")},
            {1267698466, Tuple.Create<Severity, string>(Severity.Error, @"571A501C591E7A2055224624462653284C2A4F2C")},
            {-767493959, Tuple.Create<Severity, string>(Severity.Error, @"551A721C7E1E7A204F225024402662285B2A592C422E5D30")},
            {991363074, Tuple.Create<Severity, string>(Severity.Error, @"551A721C7E1E7A204F225024402662285B2A592C422E5D30")},
            {1395555978, Tuple.Create<Severity, string>(Severity.Information, @"571A741C691E5E204D224F244A2650284C2A4F2C6B2E4A3050324734403645385C3A")}
                };
        }

        /// <summary>
        /// Levels are listed from most to least severe.
        /// </summary>
        internal enum Severity {
            Critical,
            Error,
            Warning,
            Information,
            Debug,
            Trace
        }
    }
}
