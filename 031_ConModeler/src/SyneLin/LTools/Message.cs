/*
 * Message carries text with an optional window bounded by the From and To strings. CalculateValues
 * parses both bounds, widens the end bound, and sets Valid when DateTime.Now lies inside the
 * window. A bound that is absent or fails to parse leaves that side open.
 */
using System;


namespace SyneLin.LTools
{
	class Message {

		string from;
		string to;
		string msg;
		DateTime? fromDate;
		DateTime? toDate;
		bool valid;

		public Message() {
		}

		internal void CalculateValues()
		{
			DateTime now = DateTime.Now;

			this.FromDate = StringToDate(this.From);
			this.ToDate = StringToDate(this.To);

			if (this.ToDate.HasValue)
			{
				// Adds a day less one second, so a To of 14:00:00 becomes 13:59:59 the next day.
				this.ToDate = this.ToDate.Value.AddDays(1d).AddSeconds(-1d);
			}

			this.Valid = false;

			if ((FromDate == null || FromDate.Value <= now) && (ToDate == null || ToDate.Value >= now))
			{
				this.Valid = true;
			}
		}

		/// <summary>
		/// Yields null unless the whole value matches one of the two formats; the parsed result is
		/// shifted to UTC.
		/// </summary>
		private DateTime? StringToDate(string value)
		{
			System.IFormatProvider provider = System.Globalization.CultureInfo.CurrentCulture;
			DateTime? result = null;

			var formats =
				new string[]
					{"yyyyMMddHHmmss.FFFFFFFzzzzzz", "yyyy-MM-ddTHH:mm:ss.FFFFFFFzzzzzz"};

			DateTime date;

			if (
				DateTime.TryParseExact(value, formats, provider, System.Globalization.DateTimeStyles.AdjustToUniversal,
					out date))
			{
				result = date;
			}

			return result;
		}



		internal string From
		{
			get { return from; }
			set { from = value; }
		}

		internal string To
		{
			get { return to; }
			set { to = value; }
		}

		internal string Msg
		{
			get { return msg; }
			set { msg = value; }
		}

		internal DateTime? FromDate
		{
			get { return fromDate; }
			set { fromDate = value; }
		}

		internal DateTime? ToDate
		{
			get { return toDate; }
			set { toDate = value; }
		}

		internal bool Valid
		{
			get { return valid; }
			set { valid = value; }
		}

	}

}
