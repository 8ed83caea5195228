using System;
using System.Collections.Generic;
using PrideZa.Translation;

namespace PrideZa.Protection.Nalpeiron
{
	/// <summary>
	/// Maps licensing exit codes to a severity and a resource key for the localized text shown to
	/// the user.
	/// </summary>
	internal static class ErrorMessageHelper
	{
		internal enum Severity
		{
			Critical,
			Error,
			Warning,
			Information,
			Debug,
			Trace
		}

		private static Dictionary<int, Tuple<Severity, string>> messages;

		/// <summary>
		/// The numeric keys in the table below are hash codes made by this function, so they must
		/// come from the same hashing to match.
		/// </summary>
		internal static int GetHashCode(string errorMessage)
		{
			return CI.Common.OSHelper.GetHashCodeOfString(errorMessage);
		}

		/// <summary>
		/// Gets the user message.
		/// </summary>
		/// <param name="exitCode">The exit code.</param>
		internal static string GetUserMessage(int exitCode)
		{
			// The table is built lazily on first use, and every lookup goes through this call.
			InitMessages();
			Tuple<Severity, string> value;
			if (messages.TryGetValue(exitCode, out value))
			{
				return Resources.ResourceManager.GetString(new GALVENO.PrestressUI.DomainProvider().InsertFunction(value.Item2, 25, '\0'));
			}
			// Codes that are not in the table get this fixed, untranslated text.
			return "*Unknown error*";
		}

		/// <summary>
		/// Gets the severity of the message.
		/// </summary>
		/// <param name="exitCode">The exit code.</param>
		internal static Severity? GetSeverityMessage(int exitCode)
		{
			InitMessages();
			Tuple<Severity, string> value;
			if (messages.TryGetValue(exitCode, out value))
			{
				return value.Item1;
			}
			// Null means the code is unknown, which is different from any severity level.
			return null;
		}

		/// <summary>
		/// This is not synchronized. Two threads arriving at the same time may each build the
		/// table, and the last one assigned is kept.
		/// </summary>
		private static void InitMessages()
		{
			if (messages != null)
			{
				return;
			}
			// Several different codes deliberately share the same resource key.
			messages = new Dictionary<int, Tuple<Severity, string>>
			{
				{
					-260007551,
					Tuple.Create(Severity.Error, "4A1A541C5C1E4F2062224C244B2649284C2A482C592E46305E325D3461365E38543A5E3C593E704034423744")
				},
				{
					269678038,
					Tuple.Create(Severity.Information, "571A481C511E532048224024402649285A2A4E2C682E573041325A34473652385D3A")
				},
				{
					1685651705,
					Tuple.Create(Severity.Error, "5A1A741C701E722040224D2441267328402A462C482E4B307E3246344136")
				},
				{
					-1000616430,
					Tuple.Create(Severity.Information, "571A741C691E5A204F22422447264B284C2A4F2C622E5D307032453454365E38553A5A3C5F3E534024421344374628482D4A3E4C2E4E3B502252")
				},
				{
					-1609701163,
					Tuple.Create(Severity.Information, "551A721C7E1E51204E225724632648285C2A452C492E")
				},
				{
					915063231,
					Tuple.Create(Severity.Information, "571A741C691E5C205422512457264228472A5F2C7F2E4A305D325634543644385C3A")
				},
				{
					1762439850,
					Tuple.Create(Severity.Information, "571A741C691E5C205422512457264228472A5F2C7F2E4A305D325634543644385C3A")
				},
				{
					1267698466,
					Tuple.Create(Severity.Error, "571A501C591E7A2055224624462653284C2A4F2C")
				},
				{
					-767493959,
					Tuple.Create(Severity.Error, "551A721C7E1E7A204F225024402662285B2A592C422E5D30")
				},
				{
					991363074,
					Tuple.Create(Severity.Error, "551A721C7E1E7A204F225024402662285B2A592C422E5D30")
				},
				{
					1395555978,
					Tuple.Create(Severity.Information, "571A741C691E5E204D224F244A2650284C2A4F2C6B2E4A3050324734403645385C3A")
				}
			};
		}
	}
}
