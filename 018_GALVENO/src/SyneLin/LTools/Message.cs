/*
 * Holds a message text with optional From and To date strings and decides whether the message is
 * currently valid. CalculateValues must be called after From and To are set; only then are
 * FromDate, ToDate and Valid filled in.
 */
using System;
using System.Globalization;

namespace SyneLin.LTools
{
    internal class Message
    {
        public Message()
        {
        }

        internal void CalculateValues()
        {
            var now = DateTime.Now;

            FromDate = StringToDate(From);
            ToDate = StringToDate(To);

            // Makes To inclusive: day D 00:00:00 becomes day D 23:59:59.
            if (ToDate.HasValue)
            {
                var to = ToDate.Value;
                to = to.AddDays(1);
                ToDate = to.AddSeconds(-1);
            }

            Valid = false;
            // && binds tighter than ||, so each test reads "bound missing, or bound satisfied". A
            // date string that is null or fails to parse counts as missing, and with both bounds
            // missing Valid is always true.
            if ((FromDate.HasValue) && (FromDate.Value <= now) || (!FromDate.HasValue))
            {
                if ((ToDate.HasValue) && (ToDate.Value >= now) || (!ToDate.HasValue))
                {
                    Valid = true;
                }
            }
        }

        private DateTime? StringToDate(string value)
        {
            var format = CultureInfo.InvariantCulture.DateTimeFormat;

            DateTime? date = null;

            StringEncoder enc = new StringEncoder();
            DateTime dt;
            // Uses the same two encoded formats as FeatureExpirationInfo; null or unparseable
            // input returns null.
            if (DateTime.TryParseExact(value, new string[] { enc.Decrypt(() => new byte[]{ 0x62, 0x7, 0x6C, 0x9, 0x25, 0xB, 0x41, 0xD, 0x43, 0xF, 0x3F, 0x11, 0x6B, 0x13, 0x6D, 0x15, 0x6F, 0x17, 0x61, 0x19 }, 6), enc.Decrypt(() => new byte[]{ 0x62, 0x7, 0x27, 0x9, 0x47, 0xB, 0x23, 0xD, 0x77, 0xF, 0x69, 0x11, 0x6B, 0x13, 0x6D, 0x15 }, 6) }, format, DateTimeStyles.AdjustToUniversal, out dt))
            {
                date = dt;
            }
            return date;
        }

        internal string From { get; set; }

        internal string To { get; set; }

        internal string Msg { get; set; }

        internal DateTime? FromDate { get; set; }

        internal DateTime? ToDate { get; set; }

        internal bool Valid { get; set; }
    }
}
