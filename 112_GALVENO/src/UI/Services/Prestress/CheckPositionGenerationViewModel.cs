/*
 * Holds the options for generating several check positions at once, as plain auto-properties
 * without change notification.
 */
using System.Diagnostics.Contracts;

namespace GALVENO.UI.Services.Prestress
{
    /// <summary>
    /// Position generate wnd viewmodel
    /// </summary>
    internal class CheckPositionGenerationViewModel
    {
        /// <summary>
        /// Defaults: whole design member, relative placement, three positions with spacing 1, ends
        /// and middle on, quarters off, DeleteCurrent off.
        /// </summary>
        public CheckPositionGenerationViewModel()
        {
            OnMember = false;
            IsRelative = true;

            PositionsNumber = 3;
            PositionsDistance = 1;

            OnEnds = true;
            OnMiddle = true;
            OnQuarter = false;
            DeleteCurrent = false;
        }

        #region Properties

        public bool OnMember { get; set; }

        public bool IsRelative { get; set; }

        public int PositionsNumber { get; set; }

        public double PositionsDistance { get; set; }

        public bool OnEnds { get; set; }

        public bool OnMiddle { get; set; }

        public bool OnQuarter { get; set; }

        public bool DeleteCurrent { get; set; }

        #endregion
    }
}
