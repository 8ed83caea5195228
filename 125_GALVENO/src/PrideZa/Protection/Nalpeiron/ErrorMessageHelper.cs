namespace PrideZa.Protection.Nalpeiron
{
	using CI.Common;
	using CI.DataModel;
	using GALVENO.SteelServiceOne;
	using PrideZa.Translation;
	using System;
	using System.Collections.Generic;

	using CI.BasicTypes;

	/// <summary>
	/// Maps a numeric error code to a severity and an encoded resource key. The codes are hash
	/// values of error texts, produced through GetHashCode below.
	/// </summary>
	internal static class ErrorMessageHelper
	{
		private static Dictionary<int, Tuple<Severity, string>> messages;

		internal static int GetHashCode(string errorMessage) => OSHelper.GetHashCodeOfString(errorMessage); 
		
		/// <summary>
		/// The stored string is converted into a key of the translation resources. An unknown code
		/// gives a fixed placeholder text rather than null.
		/// </summary>
		internal static string GetUserMessage(int exitCode)
		{
			InitMessages();
			if (messages.TryGetValue(exitCode, out var message))
			{
				TextFileTable table = new TextFileTable();
				var key = table.SearchProcess(message.Item2, 25, '\0');

				return PrideZa.Translation.Resources.ResourceManager.GetString(key);
			}
			else
			{
				return "*Unknown error*";
			}
		}

		/// <summary>
		/// Returns null for an unknown code, so callers can tell "not mapped" apart from any real
		/// severity.
		/// </summary>
		internal static Severity? GetSeverityMessage(int exitCode)
		{
			InitMessages();
			if (messages.TryGetValue(exitCode, out var message))
			{
				return message.Item1;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// The table is built lazily on first use and is never rebuilt afterwards.
		/// </summary>
		private static void InitMessages()
		{
			if (messages != null)
				return;

			// Some codes share one message entry, so several error texts show the same user
			// message.
			messages = new Dictionary<int, Tuple<Severity, string>>
			{
				{ -260007551 , Tuple.Create(Severity.Error, "4A1A541C5C1E4F2062224C244B2649284C2A482C592E46305E325D3461365E38543A5E3C593E704034423744") }
,				{ 269678038 , Tuple.Create(Severity.Information, "571A481C511E532048224024402649285A2A4E2C682E573041325A34473652385D3A") }
,				{ 1685651705 , Tuple.Create(Severity.Error, "5A1A741C701E722040224D2441267328402A462C482E4B307E3246344136") }
,				{ -1000616430 , Tuple.Create(Severity.Information, "571A741C691E5A204F22422447264B284C2A4F2C622E5D307032453454365E38553A5A3C5F3E534024421344374628482D4A3E4C2E4E3B502252") }
,				{ -1609701163 , Tuple.Create(Severity.Information, "551A721C7E1E51204E225724632648285C2A452C492E") }
,				{ 915063231 , Tuple.Create(Severity.Information, "571A741C691E5C205422512457264228472A5F2C7F2E4A305D325634543644385C3A") }
,				{ 1762439850 , Tuple.Create(Severity.Information, "571A741C691E5C205422512457264228472A5F2C7F2E4A305D325634543644385C3A") }
,				{ 1267698466 , Tuple.Create(Severity.Error, "571A501C591E7A2055224624462653284C2A4F2C") }
,				{ -767493959 , Tuple.Create(Severity.Error, "551A721C7E1E7A204F225024402662285B2A592C422E5D30") }
,				{ 991363074 , Tuple.Create(Severity.Error, "551A721C7E1E7A204F225024402662285B2A592C422E5D30") }
,				{ 1395555978 , Tuple.Create(Severity.Information, "571A741C691E5E204D224F244A2650284C2A4F2C6B2E4A3050324734403645385C3A") }
			};
		}

		internal enum Severity
		{
			/// <summary>
			/// Abnormal termination of software or irrecoverable disruption of services provided by front end application.
			/// </summary>
			Critical,
			/// <summary>
			/// Abnormal event occured within software.
			/// </summary>
			Error,
			/// <summary>
			/// Event that can cause problems when not done properly. It can be a warning but software normal operations are not disrupted.
			/// </summary>
			Warning,
			/// <summary>
			/// Normal flow of software execution. Only important information should be logged.
			/// </summary>
			Information,
			/// <summary>
			/// Additional information to debug software.
			/// </summary>
			Debug,
			/// <summary>
			/// Only for enthusiast debugging.
			/// </summary>
			Trace,
		}
	}
}
