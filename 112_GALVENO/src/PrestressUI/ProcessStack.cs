using System;
using System.Globalization;

namespace GALVENO.PrestressUI
{
	internal class ProcessStack
	{
		private string from;
		private string to;
		private string message;
		private DateTime? fromDate;
		private DateTime? toDate;
		private bool valid;
		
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
				return this.message;
			}
			set
			{
				this.message = value;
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

		public ProcessStack()
		{
		}

		/// <summary>
		/// Recomputes both bounds and Valid from the From and To text, so call it again after
		/// either text changes.
		/// </summary>
		internal void SplitPath()
		{
			// Read once so both bounds are checked against the same moment.
			DateTime date = DateTime.Now;
			this.FromDate = ParseDate(this.From);
			this.ToDate = ParseDate(this.To);
			// Makes the whole end day count: an end parsed as midnight becomes 23:59:59 that day.
			if (this.ToDate.HasValue)
				this.ToDate = this.ToDate.Value.AddDays(1.0).AddSeconds(-1.0);
			this.Valid = false;
			// A bound that failed to parse is treated as open, so two unparsable dates give Valid
			// true.
			if ((!this.FromDate.HasValue || this.FromDate.Value <= date)
				&& (!this.ToDate.HasValue || this.ToDate.Value >= date))
				this.Valid = true;
		}

		/// <summary>
		/// Returns null unless the text matches one of the two formats under the current culture.
		/// </summary>
		private DateTime? ParseDate(string text)
		{
			DateTime? result = default;
			CultureInfo currentCulture;
			currentCulture = CultureInfo.CurrentCulture;
			DateTime result2;
			if (DateTime.TryParseExact(text, new string[2]
			{
				"<unreadable-1>",
				"<unreadable-2>"
			}, currentCulture, DateTimeStyles.AdjustToUniversal, out result2))
			{
				result = result2;
			}
			return result;
		}
	}
}
