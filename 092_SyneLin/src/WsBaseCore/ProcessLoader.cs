/*
 * Parses the From and To strings into optional dates and sets Valid only when the current time
 * lies between them. A bound that is missing or does not parse leaves that side open. ParseDate
 * accepts either of two format strings built at runtime, and ReduceBuilder must run after From and
 * To are assigned.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;

namespace SyneLin.WsBaseCore
{
  internal class ProcessLoader
  {
		public ProcessLoader()
		{
		}

		/// <summary>
		/// Parses the interval and marks it valid when the current time lies inside it
		/// </summary>
		internal void ReduceBuilder()
		{
			DateTime now = DateTime.Now;
			FromDate = ParseDate(From);
			ToDate = ParseDate(To);
			DateTime? dateTime = ToDate;
			if (dateTime.HasValue)
				ToDate = dateTime.GetValueOrDefault().AddDays(1).AddSeconds(-1);
			// Cleared first so that each early return leaves the interval invalid.
			Valid = false;
			dateTime = FromDate;

			if (dateTime.HasValue && dateTime.GetValueOrDefault() > now)
				return;

			dateTime = ToDate;
			if (dateTime.HasValue && dateTime.GetValueOrDefault() < now)
				return;

			Valid = true;
		}
		private DateTime? ParseDate(string text)
		{
      var richTextBuilder = new ConfigStack().ReduceBuilder(
        () => DiskService.CreateAttributeDiagnostics, 
        (byte) 6, 
        '\0');
      var messageArray = (new string[2]
      {
        richTextBuilder,
        new ConfigStack().ReduceBuilder(
          () => PathStack.CreateFlexDoc, 
          (byte) 6, 
          '\0')
      });
			DateTime result;
			// Tries each of the two formats in turn; text matching neither yields null instead of
			// throwing.
			return !DateTime.TryParseExact(text, messageArray, Thread.CurrentThread.CurrentCulture, DateTimeStyles.AdjustToUniversal, out result) ? new DateTime?() : new DateTime?(result);
		}

		internal string From { get; set; }

		internal string To { get; set; }

		internal string Msg { get; set; }

		internal DateTime? FromDate { get; set; }

		internal DateTime? ToDate { get; set; }

		internal bool Valid { get; set; }
  }
}
