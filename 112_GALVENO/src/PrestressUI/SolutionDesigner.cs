/*
 * Parses two text bounds into nullable dates and decides whether the current UTC moment lies
 * between them, storing the answer in Valid. The public SaveOutline reads From and To and converts
 * each through the private overload. It then moves ToDate to the last millisecond of its day, so
 * the end date counts as inside the window. A bound that does not parse stays null and is treated
 * as open, so only a parsed bound can make Valid false.
 */
using System;
using System.Diagnostics;
using System.Globalization;
namespace GALVENO.PrestressUI
{
    partial class SolutionDesigner
    {
        private string _from;
        private string _to;
        private string _msg;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        private bool _valid;

        /// <summary>
        /// Metoda pro updatovani
        /// </summary>
        [DebuggerStepThrough, DebuggerNonUserCode]
        internal void SaveOutline()
        {
            // Captured once so both bound checks compare against the same instant.
            DateTime lastUpdateTime = DateTime.UtcNow;

            this.FromDate = this.SaveOutline(this.From);
            this.ToDate = this.SaveOutline(this.To);

            if (this.ToDate.HasValue)
            {
                // A parsed midnight end becomes 23:59:59.999 of that same day, one day forward and
                // one millisecond back.
                DateTime date = this.ToDate.Value;
                date = date.AddDays(1.0);
                this.ToDate = new DateTime?(date.AddMilliseconds(-1.0));
            }
            // Reset before the checks so either early return leaves Valid false.
            this.Valid = false;
            // A start later than now means the window has not opened yet.
            if (this.FromDate.HasValue && this.FromDate.Value > lastUpdateTime)
            {
                return;
            }
            // An end earlier than now means the window has already closed.
            if (this.ToDate.HasValue && this.ToDate.Value < lastUpdateTime)
            {
                return;
            }
            this.Valid = true;
        }

        [DebuggerStepThrough, DebuggerNonUserCode]
        private DateTime? SaveOutline(string dataList)
        {
            // The invariant culture keeps parsing independent of the machine's locale settings.
            IFormatProvider provider1 = CultureInfo.InvariantCulture;
            DateTime? nullable3 = null;
            DomainProvider storage = new DomainProvider();
            string text = dataList;
            // The text must match one of these two exact formats.
            string[] strArray = new string[2]
            {
                storage.SaveOutline(LoadFirstFormat, 6, '\0'),
                storage.SaveOutline(LoadSecondFormat, 6, '\0')
            };
            DateTime value;
            // Null, empty or non-matching text makes TryParseExact return false, so the result
            // stays null.
            if (DateTime.TryParseExact(text, strArray, provider1, DateTimeStyles.AdjustToUniversal, out value))
            {
                nullable3 = new DateTime?(value);
            }
            return nullable3;
        }

        internal string From
        {
            [DebuggerStepThrough, DebuggerNonUserCode]
            get
            {
                return this._from;
            }
            [DebuggerNonUserCode, DebuggerStepThrough]
            set
            {
                this._from = value;
            }
        }

        internal string To
        {
            [DebuggerNonUserCode, DebuggerStepThrough]
            get
            {
                return this._to;
            }
            [DebuggerNonUserCode, DebuggerStepThrough]
            set
            {
                this._to = value;
            }
        }

        internal string Msg
        {
            [DebuggerNonUserCode, DebuggerStepThrough]
            get
            {
                return this._msg;
            }
            [DebuggerStepThrough, DebuggerNonUserCode]
            set
            {
                this._msg = value;
            }
        }

        internal DateTime? FromDate
        {
            [DebuggerNonUserCode, DebuggerStepThrough]
            get
            {
                return this._fromDate;
            }
            [DebuggerNonUserCode, DebuggerStepThrough]
            set
            {
                this._fromDate = value;
            }
        }

        internal DateTime? ToDate
        {
            [DebuggerNonUserCode, DebuggerStepThrough]
            get
            {
                return this._toDate;
            }
            [DebuggerNonUserCode, DebuggerStepThrough]
            set
            {
                this._toDate = value;
            }
        }

        /// <summary>
        /// False until SaveOutline runs, and afterwards true only when now lies within the parsed
        /// bounds.
        /// </summary>
        internal bool Valid
        {
            [DebuggerStepThrough, DebuggerNonUserCode]
            get
            {
                return this._valid;
            }
            [DebuggerStepThrough, DebuggerNonUserCode]
            set
            {
                this._valid = value;
            }
        }
    }
}
