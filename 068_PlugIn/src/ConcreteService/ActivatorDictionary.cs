/*
 * Decides whether the current moment falls inside a window bounded by the From and To strings.
 * IncreaseStore parses both through ParseDate, stores the results in FromDate and ToDate,
 * stretches the end to the last second of its day and sets Valid. ParseDate gets its two accepted
 * formats from ConnectionEventArgs.Decrypt over members of the nested DateFormatSource singleton.
 * Assign From and To before calling IncreaseStore.
 */
using System;
using System.Diagnostics;
using System.Globalization;

namespace PlugIn.ConcreteService
{
    internal partial class ActivatorDictionary
    {
		private string from;
		private string to;
		private string msg;
		private DateTime? fromDate;
		private DateTime? toDate;
		private bool valid;

		public ActivatorDictionary()
		{
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal void IncreaseStore()
		{
			// Captured once, so both bound checks compare against the same instant.
			DateTime now = DateTime.Now;
			FromDate = ParseDate(From);
			ToDate = ParseDate(To);
			DateTime? nullable = ToDate;
			if (nullable.HasValue)
			{
				nullable = ToDate;
				DateTime @start = nullable.Value;
				// The next midnight minus one second makes the end inclusive. A To that parses to
				// midnight becomes 23:59:59 of that same day.
				@start = @start.AddDays(1.0);
				ToDate = new DateTime?(@start.AddSeconds(-1.0));
			}
			// Valid is cleared first so that either early return leaves it false. A null bound
			// imposes no limit on that side, and if both bounds are null, Valid ends up true.
			Valid = false;
			nullable = FromDate;
			if (nullable.HasValue && nullable.Value > now)
			{
				return;
			}
			nullable = ToDate;
			if (nullable.HasValue && nullable.Value < now)
			{
				return;
			}
			Valid = true;
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private DateTime? ParseDate(string childPropStore)
		{
			IFormatProvider invariantCulture = CultureInfo.InvariantCulture;
			DateTime? dateTime = null;
			ConnectionEventArgs connectionEventArg = new ConnectionEventArgs();
			DateTime dateTime1;
			// A string that matches neither format, including a null From or To, makes
			// TryParseExact return false, so the result stays null.
			if (DateTime.TryParseExact(childPropStore, new string[] { connectionEventArg.Decrypt(DateFormatSource.Instance.ConnectMemory, 6, '\0'), connectionEventArg.Decrypt(DateFormatSource.Instance.RegisterOptions, 6, '\0') }, invariantCulture, DateTimeStyles.AdjustToUniversal, out dateTime1))
			{
				dateTime = dateTime1;
			}
			return dateTime;
		}

		internal string From
		{
			get
			{
				return this.from;
			}
			set
			{
				this.from = value;
			}
		}

		internal string To
		{
			get
			{
				return this.to;
			}
			set
			{
				this.to = value;
			}
		}

		internal string Msg
		{
			get
			{
				return this.msg;
			}
			set
			{
				this.msg = value;
			}
		}

		internal DateTime? FromDate
		{
			get
			{
				return this.fromDate;
			}
			set
			{
				this.fromDate = value;
			}
		}

		internal DateTime? ToDate
		{
			get
			{
				return this.toDate;
			}
			set
			{
				this.toDate = value;
			}
		}

		internal bool Valid
		{
			get
			{
				return this.valid;
			}
			set
			{
				this.valid = value;
			}
		}

		internal sealed partial class DateFormatSource
		{
			/// <summary>
			/// This shared instance supplies the encoded format strings read by ParseDate.
			/// </summary>
			internal static readonly DateFormatSource Instance = new DateFormatSource();
		}
	}
}
