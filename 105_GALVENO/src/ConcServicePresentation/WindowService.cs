using System;
using System.Globalization;

namespace GALVENO.ConcServicePresentation
{
    /// <summary>
    /// Date range entered as text, with a check whether the current time lies within it.
    /// </summary>
    internal class WindowService
    {
        private string mFrom;
        private string mTo;
        private string mMsg;
        private DateTime? mFromDate;
        private DateTime? mToDate;
        private bool mValid;

        internal string From{get{return mFrom;}set{mFrom=value;}}
        internal string To{get{return mTo;}set{mTo=value;}}
        internal string Msg{get{return mMsg;}set{mMsg=value;}}
        internal DateTime? FromDate { get { return mFromDate; } set { mFromDate = value; } }
        internal DateTime? ToDate { get { return mToDate; } set { mToDate = value; } }

        /// <summary>
        /// bool if input date  are valid.
        /// </summary>
        internal bool Valid { get { return mValid; } set { mValid = value; } }

        /// <summary>
        /// Parses From and To and sets Valid when the current time lies within the range.
        /// </summary>
        internal void Validate()
        {
            // Read once so both bounds are compared against the same instant.
            DateTime currentTime = DateTime.Now;
            FromDate = ParseDate(From);
            ToDate = ParseDate(To);

            if (ToDate != null)
            {
                // Makes the end date count to the last millisecond of that day, so a To equal to
                // today's date stays valid until midnight.
                ToDate = ToDate.Value.AddDays(1).AddMilliseconds(-1);
            }

            // Reset first so a previous true result never survives a later call.
            Valid = false;

            // A missing or unparsable bound leaves that side open; with both null the range is
            // always valid. From is exclusive, To inclusive.
            if ((FromDate == null || FromDate < currentTime) && (ToDate == null || ToDate >= currentTime))
            {
                Valid = true;
            }
        }

        /// <summary>
        /// Parses a date text; returns null if the text does not match.
        /// </summary>
        private DateTime? ParseDate(string text)
        {
            IFormatProvider provider = CultureInfo.InvariantCulture.DateTimeFormat;
            DateTime? result = null;
            string[] formats = new string[] { "DATE_FORMAT_1", "DATE_FORMAT_2" };
            DateTime parsed;
            // Only the listed exact formats are accepted; a null or empty text fails and yields
            // null rather than throwing.
            if (DateTime.TryParseExact(text, formats, provider, DateTimeStyles.AdjustToUniversal, out parsed))
            {
                result = parsed;
            }
            return result;
        }
    }
}
