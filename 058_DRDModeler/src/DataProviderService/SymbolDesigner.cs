/*
 * Keeps message fields, two nullable dates and a flag, and the public ProcessFile() recomputes
 * date-related state by passing the instance to helper calls. It takes one DateTime up front and
 * parses two strings through the private ProcessFile(string), handing each result on. It may
 * adjust a third value by steps of 1.0 and -1.0 and then writes false through GroupHelper. True is
 * written afterwards only if two comparison checks both pass. The private overload builds its two
 * format strings from delegates cached in AD's static fields, so the first call fixes them for
 * every later instance.
 */
using System;

namespace DRDModeler.DataProviderService
{
	internal partial class SymbolDesigner
	{
		[Serializable]
		internal sealed partial class AD
		{
			/// <summary>
			/// Built once by PaneStream.ShowOptions() during static initialization. Its ProcessFile
			/// and ShowOptions methods become the cached format sources below.
			/// </summary>
			public static readonly AD Instance = PaneStream.ShowOptions();

			/// <summary>
			/// Null until the private ProcessFile(string) first runs and stores a delegate bound to
			/// Instance. Because the field is public static, a value assigned elsewhere is used
			/// instead.
			/// </summary>
			public static Func<byte[]> FirstFormatSource;

			public static Func<byte[]> SecondFormatSource;

			public AD()
			{
			}
		}

		private string from;

		private string to;

		private string msg;

		private DateTime? fromDate;

		private DateTime? toDate;

		private bool valid;

		internal string From
		{
			[System.Diagnostics.DebuggerNonUserCode]
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return from;
			}
			[System.Diagnostics.DebuggerNonUserCode]
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				from = value;
			}
		}

		internal string To
		{
			[System.Diagnostics.DebuggerStepThrough]
			[System.Diagnostics.DebuggerNonUserCode]
			get
			{
				return to;
			}
			[System.Diagnostics.DebuggerStepThrough]
			[System.Diagnostics.DebuggerNonUserCode]
			set
			{
				to = value;
			}
		}

		internal string Msg
		{
			[System.Diagnostics.DebuggerNonUserCode]
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return msg;
			}
			[System.Diagnostics.DebuggerNonUserCode]
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				msg = value;
			}
		}

		internal DateTime? FromDate
		{
			[System.Diagnostics.DebuggerNonUserCode]
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return fromDate;
			}
			[System.Diagnostics.DebuggerNonUserCode]
			[System.Diagnostics.DebuggerStepThrough]
			set
			{
				fromDate = value;
			}
		}

		internal DateTime? ToDate
		{
			[System.Diagnostics.DebuggerStepThrough]
			[System.Diagnostics.DebuggerNonUserCode]
			get
			{
				return toDate;
			}
			[System.Diagnostics.DebuggerStepThrough]
			[System.Diagnostics.DebuggerNonUserCode]
			set
			{
				toDate = value;
			}
		}

		internal bool Valid
		{
			[System.Diagnostics.DebuggerNonUserCode]
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return valid;
			}
			[System.Diagnostics.DebuggerStepThrough]
			[System.Diagnostics.DebuggerNonUserCode]
			set
			{
				valid = value;
			}
		}

		[System.Diagnostics.DebuggerNonUserCode]
		[System.Diagnostics.DebuggerStepThrough]
		internal void ProcessFile()
		{
			// Taken once, so both later comparisons test against the same DateTime.
			DateTime dateTime = SolutionTable.ShowOptions();
			DeviceSet.ShowOptions(this, ProcessFile(ConditionSite.ShowOptions(this)));
			DomainContext.ShowOptions(this, ProcessFile(ToolboxType.ShowOptions(this)));
			DateTime? dateTime2 = ActivatorStream.ShowOptions(this);
			// The value is unwrapped only when this check passes. The 1.0 and -1.0 steps act on a
			// local copy before DomainContext.ShowOptions is called a second time.
			if (Image.ShowOptions(ref dateTime2))
			{
				DateTime value = MemoryManager.ShowOptions(ref dateTime2);
				value = PaneLayout.ShowOptions(ref value, 1.0);
				DomainContext.ShowOptions(this, LineTree.ShowOptions(ref value, -1.0));
			}
			// False is written before any test, so the call with true below is the only path to a
			// true outcome.
			GroupHelper.ShowOptions(this, false);
			dateTime2 = WindowEventArgs.ShowOptions(this);
			// Each test passes when Image.ShowOptions rejects the value or the comparison with
			// dateTime holds, and true needs both to pass. For example, an accepted
			// ActivatorStream value that fails ProcessProvider leaves false.
			if (!Image.ShowOptions(ref dateTime2) || AspectLayout.ShowOptions(MemoryManager.ShowOptions(ref dateTime2), dateTime))
			{
				dateTime2 = ActivatorStream.ShowOptions(this);
				if (!Image.ShowOptions(ref dateTime2) || ProcessProvider.ShowOptions(MemoryManager.ShowOptions(ref dateTime2), dateTime))
				{
					GroupHelper.ShowOptions(this, true);
				}
			}
		}

		[System.Diagnostics.DebuggerNonUserCode]
		[System.Diagnostics.DebuggerStepThrough]
		private DateTime? ProcessFile(string input)
		{
			IFormatProvider formatProvider = AssistantList.ShowOptions(SymbolEditor.ShowOptions());
			// Stays null unless the parse call reports success, so input that fails to parse
			// yields null.
			DateTime? result = null;
			string value = input;
			DeploymentOptions deploymentOptions = new DeploymentOptions();
			// Checks each static field for null and fills it on first use, so later calls from any
			// instance reuse the same delegates.
			Func<byte[]> obj = ((AD.FirstFormatSource == null) ? (AD.FirstFormatSource = AD.Instance.ProcessFile) : AD.FirstFormatSource);
			Func<byte[]> obj2 = ((AD.SecondFormatSource == null) ? (AD.SecondFormatSource = AD.Instance.ShowOptions) : AD.SecondFormatSource);
			// Both formats come from DeploymentOptions.ProcessFile with identical 6 and '\0'
			// arguments and differ only in their byte source.
			string[] formats = new string[2]
			{
				deploymentOptions.ProcessFile(obj, 6, '\0'),
				deploymentOptions.ProcessFile(obj2, 6, '\0')
			};
			// On success the parsed value is passed, with result by reference, to
			// PaneStack.ShowOptions, which is the only step that can make result non-null.
			if (ClientType.ShowOptions(value, formats, formatProvider, System.Globalization.DateTimeStyles.AdjustToUniversal, out var result2))
			{
				PaneStack.ShowOptions(ref result, result2);
			}
			return result;
		}
	}
}
