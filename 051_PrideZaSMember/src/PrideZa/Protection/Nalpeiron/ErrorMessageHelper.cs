using PrideZa.SMember;
using System;
using System.Collections.Generic;

namespace PrideZa.Protection.Nalpeiron
{
	/// <summary>
	/// Helper for creating user messages from Nalpeiron LicensingException messages
	/// </summary>
	internal static class ErrorMessageHelper
	{
		internal enum Severity
		{
			/// <summary>
			/// Critical errors, leading to program crash.
			/// </summary>
			Critical = 0,
			/// <summary>
			/// Recoverable errors, where a particular operation cannot be performed.
			/// </summary>
			Error = 1,
			/// <summary>
			/// Recoverable errors caused by user input.
			/// </summary>
			Warning = 2,
			/// <summary>
			/// Information messages which are to be explicitly sent by the component, which uses logging.
			/// </summary>
			Information = 3,
			/// <summary>
			/// Debugging trace. Used to print calculation progress, operation results, etc.
			/// </summary>
			Debug = 4,
			/// <summary>
			/// Debugging trace containing extended information, also includes all previous levels.
			/// </summary>
			Trace = 5
		}

		#region msg
		/// <summary>
		/// null -> "Unknown error. Please, check logs for details."
		/// </summary>
		private static Dictionary<int, Tuple<Severity, string>> messages = null;
		#endregion

		/// <summary>
		/// Returns the hash of the message text; it is not combined with the lookup table.
		/// </summary>
		internal static int GetHashCode(string errorMessage)
		{
			return errorMessage.GetHashCode();
		}
		/// <summary>
		/// Gets the user message from the specified exit code.
		/// </summary>
		/// <param name="exitCode">The exit code.</param>
		/// <returns>User description of exception or a general message, if no message was found.</returns>
		internal static string GetUserMessage(int exitCode)
		{
			InitMessages();
			Tuple<Severity, string> severityMsg;
			if (messages.TryGetValue(exitCode, out severityMsg))
			{
				TextWrapper wrapper = new TextWrapper();
				return string.Join(Environment.NewLine, wrapper.WrapText(severityMsg.Item2, 25, '\0'));
			}
			// Codes missing from the table fall back to this general text.
			return "Unknown error. Please, check logs for details.";
		}
		/// <summary>
		/// Gets the severity from the specified exit code.
		/// </summary>
		/// <param name="exitCode">The exit code.</param>
		/// <returns>Severity of exception or null, if no message was found.</returns>
		internal static Severity? GetSeverityMessage(int exitCode)
		{
			InitMessages();
			Tuple<Severity, string> severityMsg;
			if (messages.TryGetValue(exitCode, out severityMsg))
			{
				return severityMsg.Item1;
			}
			return null;
		}

		/// <summary>
		/// Builds the table once and publishes it only after every entry is added, so readers never
		/// see a partly filled dictionary. Codes are unique keys; Add would throw on a duplicate.
		/// </summary>
		private static void InitMessages()
		{
			if (ErrorMessageHelper.messages != null)
				return;
			Dictionary<int, Tuple<Severity, string>> messages = new Dictionary<int, Tuple<Severity,string>>();
			messages.Add(-260007551, Tuple.Create<Severity, string>(Severity.Error, "The number of free registrations is currently restricted. Please try again later."));
			messages.Add(269678038, Tuple.Create<Severity, string>(Severity.Information, "The product is invalid."));
			messages.Add(1685651705, Tuple.Create<Severity, string>(Severity.Error, "The file could not be returned because the demonstration licence has expired. If this message still appears after the file has been returned and the licence file reinstalled, call your software vendor."));
			messages.Add(-1000616430, Tuple.Create<Severity, string>(Severity.Information, "The licence file required has a future expiration date. The LicenceCube version is behind the expiration date stored in the licence file."));
			messages.Add(-1609701163, Tuple.Create<Severity, string>(Severity.Information, "Unable to open a local licence file."));
			// Two codes map to the same text, and so do the two renewal codes below.
			messages.Add(915063231, Tuple.Create<Severity, string>(Severity.Information, "Number of users has exceeded the number of installed network licences."));
			messages.Add(1762439850, Tuple.Create<Severity, string>(Severity.Information, "Number of users has exceeded the number of installed network licences."));
			messages.Add(1267698466, Tuple.Create<Severity, string>(Severity.Error, "There are no floating licences!"));
			messages.Add(-767493959, Tuple.Create<Severity, string>(Severity.Error, "Unable to renew the licence because the licence file is not yet expired or cancelled."));
			messages.Add(991363074, Tuple.Create<Severity, string>(Severity.Error, "Unable to renew the licence because the licence file is not yet expired or cancelled."));
			messages.Add(1395555978, Tuple.Create<Severity, string>(Severity.Information, "The licence file required is a machine locked licence file. You did not select a machine to obtain the attributes from. (WinCLI/Windows environment)"));

			ErrorMessageHelper.messages = messages;
		}
	}
}
