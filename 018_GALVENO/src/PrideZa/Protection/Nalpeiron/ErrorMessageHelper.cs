using CI.Common;
using SyneLin.LTools;
using PrideZa.Translation;
using System;
using System.Collections.Generic;
using System.Text;

namespace PrideZa.Protection.Nalpeiron
{
	/// <summary>
	/// Provides information about Error Messages returened by LTools API and its unique identification
	/// </summary>
	internal static class ErrorMessageHelper
	{
		/// <summary>
		/// List of severs -> used like a log levels
		/// </summary>
		internal enum Severity
		{
			/// <summary>
			/// A lower value means a more serious severity, in the same order as log levels.
			/// </summary>
			Critical = 0,
			Error = 1,
			Warning = 2,
			Information = 3,
			Debug = 4,
			Trace = 5
		}

		/// <summary>
		/// Contains messages - key is their hash code, value consist of the message severity and localized key for reserve and sources
		/// </summary>
		private static Dictionary<int, Tuple<Severity, string>> messages;

		/// <summary>
		/// Per error message, we return a hash code, which is then used as an UID of the error message.
		/// This UID is used then in the tracking system instead of the whole raw message.
		/// </summary>
		/// <param name="errorMessage"></param>
		/// <returns>UID of the message</returns>
		internal static int GetHashCode(string errorMessage)
		{
			// The same text always yields the same key, and that key is used to look up entries in
			// messages.
			return OSHelper.GetHashCodeOfString(errorMessage);
		}

		/// <summary>
		/// exitCode is a hash value from GetHashCode, not a raw licensing code; hashes that are not
		/// known get a fixed fallback text.
		/// </summary>
		internal static string GetUserMessage(int exitCode)
		{
			InitMessages();
			if (messages.TryGetValue(exitCode, out Tuple<Severity, string> message))
			{
				var decoder = new StringEncoder();
				// The stored values are encoded resource keys. They are decoded with key 25 and
				// then looked up in the localized resources.
				return Resources.ResourceManager.GetString(decoder.Decrypt(message.Item2, 25));
			}
			return "*Unknown error*";
		}

		internal static Severity? GetSeverityMessage(int exitCode)
		{
			InitMessages();
			if (messages.TryGetValue(exitCode, out Tuple<Severity, string> message))
			{
				return message.Item1;
			}
			// A null result tells the caller that the hash is not a known message.
			return null;
		}

		private static void InitMessages()
		{
			// The table is built on first use only. This check is not synchronised, so two
			// concurrent first calls may each build it, with the same contents.
			if (messages != null)
			{
				return;
			}
			messages = new Dictionary<int, Tuple<Severity, string>>()
			{

				{ -260007551, Tuple.Create(Severity.Error, "4A1A541C5C1E4F2062224C244B2649284C2A482C592E46305E325D3461365E38543A5E3C593E704034423744") },
				{  269678038, Tuple.Create(Severity.Information, "571A481C511E532048224024402649285A2A4E2C682E573041325A34473652385D3A") },
				{ 1685651705, Tuple.Create(Severity.Error, "5A1A741C701E722040224D2441267328402A462C482E4B307E3246344136") },
				{-1000616430, Tuple.Create(Severity.Information, "571A741C691E5A204F22422447264B284C2A4F2C622E5D307032453454365E38553A5A3C5F3E534024421344374628482D4A3E4C2E4E3B502252") },
				{-1609701163, Tuple.Create(Severity.Information, "551A721C7E1E51204E225724632648285C2A452C492E") },
				{  915063231, Tuple.Create(Severity.Information, "571A741C691E5C205422512457264228472A5F2C7F2E4A305D325634543644385C3A") },
				{ 1762439850, Tuple.Create(Severity.Information, "571A741C691E5C205422512457264228472A5F2C7F2E4A305D325634543644385C3A") },
				{ 1267698466, Tuple.Create(Severity.Error, "571A501C591E7A2055224624462653284C2A4F2C") },
				{ -767493959, Tuple.Create(Severity.Error, "551A721C7E1E7A204F225024402662285B2A592C422E5D30") },
				{  991363074, Tuple.Create(Severity.Error, "551A721C7E1E7A204F225024402662285B2A592C422E5D30") },
				{ 1395555978, Tuple.Create(Severity.Information, "571A741C691E5E204D224F244A2650284C2A4F2C6B2E4A3050324734403645385C3A") },
			};
		}


	}
}
