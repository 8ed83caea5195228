/*
 * Holds the six beam internal-force components as plain doubles for display, either starting at
 * zero or copied from another instance or from an internal-force result.
 */
using CI.Common;

namespace GALVENO.UI.Concrete.ServicePoint
{
    public class InternalForceExtremeVM : NotifyPropertyChangedImpl
    {
        public InternalForceExtremeVM()
        {
        }

        /// <summary>
        /// Copies each component one by one; a null source leaves all six values at zero.
        /// </summary>
        public InternalForceExtremeVM(InternalForceExtremeVM source)
        {
            if (source != null)
            {

                N = source.N;
                Qy = source.Qy;
                Qz = source.Qz;
                Mx = source.Mx;
                My = source.My;
                Mz = source.Mz;
            }
        }

        /// <summary>
        /// Takes the same six components from the internal-force result; a null source leaves them
        /// at zero.
        /// </summary>
        public InternalForceExtremeVM(InternalForce source)
        {
            if (source != null)
            {
                N = source.N;
                Qy = source.Qy;
                Qz = source.Qz;
                Mx = source.Mx;
                My = source.My;
                Mz = source.Mz;
            }

        }

        /// <summary>
        /// The components are plain auto-properties, so editing them raises no change notification.
        /// </summary>
        public double N { get; set; }

        public double Qy { get; set; }

        public double Qz { get; set; }

        public double Mx { get; set; }

        public double My { get; set; }

        public double Mz { get; set; }
    }
}
