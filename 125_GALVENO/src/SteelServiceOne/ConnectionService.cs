/*
 * Decides whether the current moment falls inside a window given by the From and To strings.
 * Callers set From and To first and then call the parameterless GenerateDialog. It parses each
 * string into FromDate and ToDate, stretches ToDate to the end of its day, and sets Valid.
 */
using System;
using System.Diagnostics;
using System.Globalization;

namespace GALVENO.SteelServiceOne
{
    internal class ConnectionService
    {
		/// <summary>
		/// Only these exact patterns, read with the invariant culture, are accepted; any other text
		/// leaves its bound null.
		/// </summary>
		private static readonly string[] DateFormats = new string[] { "<date-format-1>", "<date-format-2>" };

		private string from;
		private string to;
		private string msg;
		private DateTime? fromDate;
		private DateTime? toDate;
		private bool valid;

        public ConnectionService()
		{
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal void GenerateDialog()
		{
			// Taking the time once means both bounds are tested against the same instant.
			DateTime now = DateTime.Now;
			FromDate = GenerateDialog(From);
			ToDate = GenerateDialog(To);
			if (ToDate.HasValue)
			{
				// An end date parsed as midnight of day D becomes 23:59:59 of D, so the whole last
				// day counts as inside the window.
				ToDate = new DateTime?(ToDate.Value.AddDays(1d).AddSeconds(-1d));
			}
			Valid = false;
			// A bound that is missing or failed to parse is treated as open; with neither bound
			// set, Valid is true.
			if ((FromDate.HasValue && FromDate.Value <= now || !FromDate.HasValue) && (ToDate.HasValue && ToDate.Value >= now || !ToDate.HasValue))
			{
				Valid = true;
			}
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		private DateTime? GenerateDialog(string parentValues)
		{
			IFormatProvider provider = CultureInfo.InvariantCulture.DateTimeFormat;
			DateTime? result = default(DateTime?);
			DateTime parsed;
			// TryParseExact returns false for null or unmatched input, so the method returns null
			// rather than throwing.
			if (DateTime.TryParseExact(parentValues, DateFormats, provider, DateTimeStyles.AdjustToUniversal, out parsed))
			{
				result = parsed;
			}
			return result;
		}

		internal string From
		{
			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			get
			{
				return from;
			}
			[DebuggerNonUserCode]
			[DebuggerStepThrough]
			set
			{
				from = value;
			}
		}

		internal string To
		{
			[DebuggerNonUserCode]
			[DebuggerStepThrough]
			get
			{
				return to;
			}
			[DebuggerNonUserCode]
			[DebuggerStepThrough]
			set
			{
				to = value;
			}
		}

		internal string Msg
		{
			[DebuggerNonUserCode]
			[DebuggerStepThrough]
			get
			{
				return msg;
			}
			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			set
			{
				msg = value;
			}
		}

		internal DateTime? FromDate
		{
			[DebuggerNonUserCode]
			[DebuggerStepThrough]
			get
			{
				return fromDate;
			}
			[DebuggerNonUserCode]
			[DebuggerStepThrough]
			set
			{
				fromDate = value;
			}
		}

		internal DateTime? ToDate
		{
			[DebuggerNonUserCode]
			[DebuggerStepThrough]
			get
			{
				return toDate;
			}
			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			set
			{
				toDate = value;
			}
		}

		internal bool Valid
		{
			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			get
			{
				return valid;
			}
			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			set
			{
				valid = value;
			}
		}
    }
}
