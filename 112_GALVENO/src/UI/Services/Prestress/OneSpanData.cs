/*
 * Holds one span's index, begin and end positions, length, type text and validity flag, and turns
 * the flag into a small HTML status cell through Result.
 */
namespace GALVENO.UI.Services.Prestress
{
    using System;
    using GALVENO.UI.Services.Properties;

    public class OneSpanData
    {
        public OneSpanData()
        {            
        }

        public int Index { get; set; }

        public double Begin { get; set; }

        public double End { get; set; }

        public double Length { get; set; }

        public string Type { get; set; }

        public bool IsValid { get; set; }

        /// <summary>
        /// Read-only and rebuilt on each read: a div with class green titled with CheckOkToolTip
        /// when IsValid is true, otherwise a div with class red titled with CheckNotOkToolTip.
        /// </summary>
        public string Result
        {
            get
            {
                return IsValid ? string.Format(
                    "<div class=\"green\" title=\"{0}\">&#10004;</div>",
                    Resources.CheckOkToolTip) : string.Format(
                    "<div class=\"red\" title=\"{0}\">&#10008;</div>",
                    Resources.CheckNotOkToolTip);
            }
        }
    }
}
