/*
 * Turns one OneDirectionResult into a row for a force table. Surface, direction type, angle and
 * design force are copied from the result, while n1, n2, the angle of n1 and z are passed in as
 * separate arguments. Every property stays settable afterwards.
 */
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.EC2.Check;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results
{
    public class DimForceTablePresenter
    {
        /// <summary>
        /// dimForce is read without a null check, so a null result throws before any property is
        /// set.
        /// </summary>
        public DimForceTablePresenter(OneDirectionResult dimForce, double n1, double n2, double angleN1, double z)
        {
            Surface     = dimForce.Surface;
            TypeDir     = dimForce.TypeDir;
            Angle       = dimForce.Angle;
            Nd          = dimForce.Nd;

            N1          = n1;
            N2          = n2;
            AngleN1     = angleN1;
            Z           = z;
        }

        public LayerResultType Surface { get; set; }
        public TypeDirection TypeDir { get; set; }
        public double Angle { get; set; }
        public double Nd { get; set; }
        public double N1 { get; set; }
        public double N2 { get; set; }
        public double AngleN1 { get; set; }
        public double Z { get; set; }
    }
}
