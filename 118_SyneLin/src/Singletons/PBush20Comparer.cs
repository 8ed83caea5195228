/*
 * Decides whether two IPBush20 items match by comparing angles, axis components, eccentricities,
 * section constants, cluster id and section shape and type. Each double is checked within its own
 * tolerance through AreAbsEqual. GetHashCode returns one constant, so a hashed collection puts
 * every item in one bucket and Equals alone tells them apart.
 */
using AnalysisModel;
using CI.Math;
using System.Collections.Generic;

namespace Singletons
{
    class PBush20Comparer : IEqualityComparer<AnalysisModel.IPBush20>
    {

        public bool Equals(IPBush20 x, IPBush20 y)
        {
            // Axe1 X and Z and Axe3 Y allow 0.1, while Axe1 Y and Axe3 X and Z allow 1e-8; ecEccY
            // uses 1e-16.
            if (AreAbsEqual(x.Angle, y.Angle, 0.1)
					&& AreAbsEqual(x.Angle2, y.Angle2, 0.1)
					&& AreAbsEqual(x.Axe1.X, y.Axe1.X, 0.1) 
					&& AreAbsEqual(x.Axe1.Y, y.Axe1.Y, 1.0E-08) 
					&& AreAbsEqual(x.Axe1.Z, y.Axe1.Z, 0.1) 
					&& AreAbsEqual(x.Axe3.X, y.Axe3.X, 1.0E-08) 
					&& AreAbsEqual(x.Axe3.Y, y.Axe3.Y, 0.1) 
					&& AreAbsEqual(x.Axe3.Z, y.Axe3.Z, 1.0E-08)
					&& x.ClusterId == y.ClusterId
					&& AreAbsEqual(x.ecLocY, y.ecLocY, 1.0E-08)
					&& AreAbsEqual(x.ecLocZ, y.ecLocZ, 1.0E-08)
					&& AreAbsEqual(x.C, y.C, 0.0001)  
					&& x.CrossSectionShape == y.CrossSectionShape
					&& x.CrossSectionType == y.CrossSectionType
					&& AreAbsEqual(x.I1, y.I1, 0.0001)
					&& AreAbsEqual(x.I2, y.I2, 0.0001)
					&& AreAbsEqual(x.H, y.H, 0.0001)
					&& AreAbsEqual(x.R, y.R, 0.0001)
					&& AreAbsEqual(x.ecEccY, y.ecEccY, 1.0E-16))
                return true;

            return false;
        }

        public int GetHashCode(AnalysisModel.IPBush20 obj)
        {
            return 1;
        }

        /// <summary>
        /// NaN matches only NaN, and an infinity matches any infinity whatever its sign, so +∞ and
        /// −∞ count as equal; finite values go to ApproxEqual.
        /// </summary>
        private static bool AreAbsEqual(double first, double second, double epsilon)
        {
            bool areEqual;
            if (double.IsNaN(first))
                areEqual = double.IsNaN(second);
            else if (double.IsInfinity(first))
                areEqual = double.IsInfinity(second);
            else areEqual = first.ApproxEqual(second, epsilon);

            return areEqual;
        }
    }
}
