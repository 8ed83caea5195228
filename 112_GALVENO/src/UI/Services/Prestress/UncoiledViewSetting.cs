using GALVENO.UI.Services.Prestress;
using GALVENO.PrestressUI;
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.Services.Prestress
{
    /// <summary>
    /// Display options for the unrolled 2D view.
    /// </summary>
    public class UncoiledViewSetting
    {
        public UncoiledViewSetting(bool highlightTendon, bool highlighSpan, bool tendonDimLines, bool memberDimLines, bool memberNumber)
        {
            HighlightTendon = highlightTendon;
            HighlighSpan = highlighSpan;
            TendonDimLines = tendonDimLines;
            MemberDimLines = memberDimLines;
            MemberNumber = memberNumber;

            //default value
            HighlightAllTendons = false;
        }

        /// <summary>
        /// Highlight tendon on picking at 2D grafic
        /// </summary>
        public bool HighlightTendon
        {
            get;
            set;
        }

        /// <summary>
        /// True ohuvat vsechny tendony najednou (ne jenom na mysi)
        /// </summary>
        public bool HighlightAllTendons
        {
            get;
            set;
        }

        /// <summary>
        /// Highlight span of member on picking at 2D grafic
        /// </summary>
        public bool HighlighSpan
        {
            get;
            set;
        }

        /// <summary>
        /// Show dimension lines for tendon
        /// </summary>
        public bool TendonDimLines
        {
            get;
            set;
        }

        /// <summary>
        /// Show dimension line for member
        /// </summary>
        public bool MemberDimLines
        {
            get;
            set;
        }

        /// <summary>
        /// Show member number
        /// </summary>
        public bool MemberNumber
        {
            get;
            set;
        }
    }
}
