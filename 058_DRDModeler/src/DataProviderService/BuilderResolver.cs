/*
 * Turns two text bounds into optional dates and checks whether the current moment falls inside the
 * window they define. Callers set From and To, then call PublishWindow, which fills FromDate,
 * ToDate and Valid. A bound that is missing or fails to parse leaves that side of the window open.
 */
using System;
using System.Globalization;

namespace DRDModeler.DataProviderService
{

    internal class BuilderResolver
    {
        private string _from;
        private string _to;
        private string _msg;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        private bool _valid;

        public BuilderResolver()
        {
        }

		internal void PublishWindow()
        {
            DateTime now = DateTime.Now;
            FromDate = ParseDate(From);
            ToDate = ParseDate(To);
            if (ToDate.HasValue)
            {
                // Pushes the end bound forward by one day minus one second, so an end of 00:00
                // becomes 23:59:59 and covers that whole day.
                ToDate = ToDate.Value.AddDays(1d).AddSeconds(-1d);
            }

            // Cleared first so that either early return below leaves the window marked as not
            // open.
            Valid = false;

            if (FromDate.HasValue && FromDate.Value > now) return;

            if (ToDate.HasValue && ToDate.Value < now) return;

            Valid = true;
        }

		private DateTime? ParseDate(string dateText)
        {
			IFormatProvider formatProvider = CultureInfo.InvariantCulture.DateTimeFormat;
            DateTime? minTime = null;
            // Only these two exact patterns parse, with seconds optional; any other text,
            // including null, yields null.
            string[] formatsByOo = new[] { "dd.MM.yyyy HH:mm:ss", "dd.MM.yyyy HH:mm" };
            if (DateTime.TryParseExact(dateText, formatsByOo, formatProvider,
                    DateTimeStyles.AdjustToUniversal, out DateTime resultDate))
            {
                minTime = resultDate;
            }
            return minTime;
        }

        #region PublicSetapi

        internal string From
        {
            get => _from;
            set => _from = value;
        }

        internal string To
        {
            get => _to;
            set => _to = value;
        }

        internal string Msg
        {
            get => _msg;
            set => _msg = value;
        }

        internal DateTime? FromDate
        {
            get => _fromDate;
            set => _fromDate = value;
        }

        internal DateTime? ToDate
        {
            get => _toDate;
            set => _toDate = value;
        }

        internal bool Valid
        {
            get => _valid;
            set => _valid = value;
        }

        #endregion
    }
}
