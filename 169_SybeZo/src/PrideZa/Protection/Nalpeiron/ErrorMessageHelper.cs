/*
 * Maps integer exit codes to a severity and a resource key, and turns a code into a localized user
 * message or a severity. Both lookups first call InitMessages, which builds the shared static
 * table on first use and reuses it afterwards, so callers need no setup step. Unknown codes fall
 * back to a fixed text or to null rather than throwing.
 */
using System;
using System.Collections.Generic;
using PrideZa.Properties;

namespace PrideZa.Protection.Nalpeiron
{	
	internal static class ErrorMessageHelper
	{
		/// <summary>
		/// Ordered from most to least severe, Critical at zero up to Trace at five.
		/// </summary>
		internal enum Severity
		{
			Critical = 0, 
			Error = 1, 
			Warning = 2, 
			Information = 3, 
			Debug = 4, 
			Trace = 5
		}

		/// <summary>
		/// Null until InitMessages runs; each entry pairs a severity with the name of a string in
		/// Resources, not with the text itself.
		/// </summary>
		private static Dictionary<int, Tuple<ErrorMessageHelper.Severity, string>> messages;

		/// <summary>
		/// Delegates to string.GetHashCode, so the value follows the runtime's string hashing; a
		/// null message throws.
		/// </summary>
		internal static int GetHashCode(string errorMessage)
		{
			return errorMessage.GetHashCode();
		}

		internal static string GetUserMessage(int exitCode)
		{
			ErrorMessageHelper.InitMessages();
			Tuple<ErrorMessageHelper.Severity, string> tuple;
			bool flag = ErrorMessageHelper.messages.TryGetValue(exitCode, out tuple);
			string result;
			if (flag)
			{
				// The stored value is a resource name, so the visible text comes from the resource
				// manager for the current UI culture.
				result = Resources.ResourceManager.GetString(tuple.Item2);
			}
			else
			{
				// Any code not added in InitMessages yields this fixed text.
				result = "No error message defined";
			}
			return result;
		}

		internal static ErrorMessageHelper.Severity? GetSeverityMessage(int exitCode)
		{
			ErrorMessageHelper.InitMessages();
			Tuple<ErrorMessageHelper.Severity, string> tuple;
			bool flag = ErrorMessageHelper.messages.TryGetValue(exitCode, out tuple);
			ErrorMessageHelper.Severity? result;
			if (flag)
			{
				result = new ErrorMessageHelper.Severity?(tuple.Item1);
			}
			else
			{
				// Null rather than a default severity lets callers tell an unknown code from a
				// known Critical one, since Critical is zero.
				result = null;
			}
			return result;
		}

		private static void InitMessages()
		{
			// The table is built only while the field is still null, so later calls reuse the same
			// instance.
			bool flag = ErrorMessageHelper.messages != null;
			if (!flag)
			{
				Dictionary<int, Tuple<ErrorMessageHelper.Severity, string>> dictionary = new Dictionary<int, Tuple<ErrorMessageHelper.Severity, string>>();
				dictionary.Add(-260007551, Tuple.Create<ErrorMessageHelper.Severity, string>(ErrorMessageHelper.Severity.Error, "ErrorMessageConvertUiAppToNalUiPath"));
				// Several codes share one resource key; this key appears for two more codes below,
				// so all three show the same message.
				dictionary.Add(269678038, Tuple.Create<ErrorMessageHelper.Severity, string>(ErrorMessageHelper.Severity.Information, "ErrorMessageMemberRibRestr"));
				dictionary.Add(1685651705, Tuple.Create<ErrorMessageHelper.Severity, string>(ErrorMessageHelper.Severity.Error, "ErrorMessageTwoShapesForOneElementsWithinThinWall"));
				dictionary.Add(-1000616430, Tuple.Create<ErrorMessageHelper.Severity, string>(ErrorMessageHelper.Severity.Information, "ErrorMessageConnectionNearField"));
				dictionary.Add(-1609701163, Tuple.Create<ErrorMessageHelper.Severity, string>(ErrorMessageHelper.Severity.Information, "ErrorMessageSomeJointVuserIsEaqual"));
				dictionary.Add(915063231, Tuple.Create<ErrorMessageHelper.Severity, string>(ErrorMessageHelper.Severity.Information, "ErrorMessageMemberRibRestr"));
				dictionary.Add(1762439850, Tuple.Create<ErrorMessageHelper.Severity, string>(ErrorMessageHelper.Severity.Information, "ErrorMessageMemberRibRestr"));
				dictionary.Add(1267698466, Tuple.Create<ErrorMessageHelper.Severity, string>(ErrorMessageHelper.Severity.Error, "ErrorMessageMaterialIOnOfTwoMembers"));
				dictionary.Add(-767493959, Tuple.Create<ErrorMessageHelper.Severity, string>(ErrorMessageHelper.Severity.Error, "ErrorMessageMembersMergeIsTooThiniOnCheckConnection"));
				dictionary.Add(991363074, Tuple.Create<ErrorMessageHelper.Severity, string>(ErrorMessageHelper.Severity.Error, "ErrorMessageMembersMergeIsTooThiniOnCheckConnection"));
				dictionary.Add(1395555978, Tuple.Create<ErrorMessageHelper.Severity, string>(ErrorMessageHelper.Severity.Information, "ErrorMessageMemberIsTooSmallOnCreateConnection"));
				// Assigned only after every Add, so within one thread the field never points at a
				// half-filled table; Add would throw on a repeated key.
				ErrorMessageHelper.messages = dictionary;
			}
		}
	}
}
