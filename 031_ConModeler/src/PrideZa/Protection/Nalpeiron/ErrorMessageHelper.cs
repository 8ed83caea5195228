using CI.Common;
using SyneLin.LTools;
using PrideZa.Translation;
using System;
using System.Collections.Generic;

namespace PrideZa.Protection.Nalpeiron
{
	/// <summary>
	/// Gets user messages for Nalpeiron error codes and hashes/translates them
	/// </summary>
	internal static class ErrorMessageHelper
	{
		/// <summary>
		/// Maps an error code to its severity and an encoded resource key; it is built on first
		/// use.
		/// </summary>
		private static Dictionary<int, Tuple<Severity, string>> messages;

		/// <summary>
		/// Severity of Nalpeiron error
		/// </summary>
		internal enum Severity
		{
			/// <summary>
			/// Critical error, action cannot continue
			/// </summary>
			Critical,
			/// <summary>
			/// Error, the action failed or was prevented
			/// </summary>
			Error,
			/// <summary>
			/// Warning, the user should be informed, but no action failed
			/// </summary>
			Warning,
			/// <summary>
			/// Informational, reports result of an action, but no error
			/// </summary>
			Information,
			/// <summary>
			/// Debug message
			/// </summary>
			Debug,
			/// <summary>
			/// Verbose
			/// </summary>
			Trace
		}

		/// <summary>
		/// Gets message hash code from raw string
		/// </summary>
		/// <param name="errorMessage"></param>
		/// <returns></returns>
		internal static int GetHashCode(string errorMessage)
		{
			return OSHelper.GetHashCodeOfString(errorMessage);
		}

		/// <summary>
		/// Gets user message for Nalpeiron error code
		/// </summary>
		/// <param name="exitCode"></param>
		/// <returns>Message</returns>
		internal static string GetUserMessage(int exitCode)
		{
			// No lock is taken, so concurrent first calls may each build an identical table, and
			// the last assignment wins.
			InitMessages();
			if (messages.TryGetValue(exitCode, out var value))
			{
				var se = new StringEncoder();
				// Decodes the stored key into a resource name and returns the text for the current
				// UI culture; ResourceManager.GetString returns null if that name has no resource.
				return Resources.ResourceManager.GetString(se.Decrypt(value.Item2, 25, '\0'));
			}

			// Codes not in the table get this fixed, untranslated text.
			return "*Unknown error*";
		}

		/// <summary>
		/// Gets message severity for Nalpeiron error code or null if error code is unknown
		/// </summary>
		/// <param name="exitCode"></param>
		/// <returns>Severity</returns>
		internal static Severity? GetSeverityMessage(int exitCode)
		{
			InitMessages();
			if (messages.TryGetValue(exitCode, out var value))
			{
				return value.Item1;
			}
			// Null marks a code missing from the table, which is distinct from any severity.
			return null;
		}

		private static void InitMessages()
		{
			if (messages == null)
			{
				// Several codes share one encoded key and so show the same message. Each value
				// must decode to an existing resource name.
				messages = new Dictionary<int, Tuple<Severity, string>>()
				{
                    { -260007551, Tuple.Create(Severity.Error, "4A1A541C5C1E4F2062224C244B2649284C2A482C592E46305E325D3461365E38543A5E3C593E704034423744")},
                    { 269678038, Tuple.Create(Severity.Information, "571A481C511E532048224024402649285A2A4E2C682E573041325A34473652385D3A")},
                    { 1685651705, Tuple.Create(Severity.Error, "5A1A741C701E722040224D2441267328402A462C482E4B307E3246344136")},
                    { -1000616430, Tuple.Create(Severity.Information, "571A741C691E5A204F22422447264B284C2A4F2C622E5D307032453454365E38553A5A3C5F3E534024421344374628482D4A3E4C2E4E3B502252")},
                    { -1609701163, Tuple.Create(Severity.Information, "551A721C7E1E51204E225724632648285C2A452C492E")},
                    { 915063231, Tuple.Create(Severity.Information, "571A741C691E5C205422512457264228472A5F2C7F2E4A305D325634543644385C3A")},
                    { 1762439850, Tuple.Create(Severity.Information, "571A741C691E5C205422512457264228472A5F2C7F2E4A305D325634543644385C3A")},
                    { 1267698466, Tuple.Create(Severity.Error, "571A501C591E7A2055224624462653284C2A4F2C" )},
                    { -767493959, Tuple.Create(Severity.Error, "551A721C7E1E7A204F225024402662285B2A592C422E5D30")},
                    { 991363074, Tuple.Create(Severity.Error, "551A721C7E1E7A204F225024402662285B2A592C422E5D30")},
                    { 1395555978, Tuple.Create(Severity.Information,"571A741C691E5E204D224F244A2650284C2A4F2C6B2E4A3050324734403645385C3A")},
				};
			}
		}
	}
}
