using static GALVENO.Extension;

namespace GALVENO.UI.Services.Prestress
    {
    class LongTermLossesVM
        {
        public double Position { get; set; }
        public double SigmaTransfer { get; set; }
        public double SigmaLTL { get; set; }

        /// <summary>
        /// This is the loss from transfer to the long-term state. For example, 1200 - 1050 gives
        /// 150.
        /// </summary>
        public double DeltaSigmaLTL
            {
            get { return SigmaTransfer - SigmaLTL; }
            }

        public double SigmaLTLDivTransfer
            {
            // The ratio is NaN when the transfer stress is zero, which avoids a division by zero.
            // For example, 1050 / 1200 gives 0.875.
            get { return !SigmaTransfer.IsZero() ? (SigmaLTL / SigmaTransfer) : double.NaN; }
            }
        }
    }
