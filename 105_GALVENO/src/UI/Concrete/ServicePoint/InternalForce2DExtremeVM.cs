/*
 * Holds the eight 2D internal-force components as plain doubles for display, either starting at
 * zero or copied from another instance or from a member force result.
 */
using CI.Common;

namespace GALVENO.UI.Concrete.ServicePoint
{
    public class InternalForce2DExtremeVM : NotifyPropertyChangedImpl
    {
        public InternalForce2DExtremeVM()
        {
        }

        /// <summary>
        /// Copies each component one by one; a null source leaves all eight values at zero.
        /// </summary>
        public InternalForce2DExtremeVM(InternalForce2DExtremeVM source)
        {
            if (source != null)
            {

                Mx = source.Mx;
                My = source.My;
                Mxy = source.Mxy;
                Nx = source.Nx;
                Ny = source.Ny;
                Nxy = source.Nxy;
                Qx = source.Qx;
                Qy = source.Qy;
            }
        }

        /// <summary>
        /// Takes the same eight components from the member result; a null source leaves all of them
        /// at zero.
        /// </summary>
        public InternalForce2DExtremeVM(InternalForceMember2D source)
        {
            if (source != null)
            {
                Mx = source.Mx;
                My = source.My;
                Mxy = source.Mxy;
                Nx = source.Nx;
                Ny = source.Ny;
                Nxy = source.Nxy;
                Qx = source.Qx;
                Qy = source.Qy;
            }

        }

        /// <summary>
        /// The components are plain auto-properties, so editing them raises no change notification
        /// even though the base class supports it.
        /// </summary>
        public double Mx { get; set; }

        public double My { get; set; }

        public double Mxy { get; set; }

        public double Nx { get; set; }

        public double Ny { get; set; }

        public double Nxy { get; set; }

        public double Qx { get; set; }

        public double Qy { get; set; }
    }
}
