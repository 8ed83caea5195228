// Stand-in for Advance Steel's DotNetRoots (host API, not served): bolt data lookups and units.
using System;

namespace Autodesk.AdvanceSteel.DotNetRoots.DatabaseAccess
{
    public class AstorJointsCalculation
    {
        public static AstorJointsCalculation Instance { get; } = new AstorJointsCalculation();

        /// <summary>The tensile stress area of a metric bolt: pi/4 (d - 0.9382 p)^2 with the coarse pitch of its size.</summary>
        public double getBoltTensileStressArea(string boltType, double diameter, bool useTable)
        {
            double[,] pitch = { { 12, 1.75 }, { 16, 2 }, { 20, 2.5 }, { 22, 2.5 }, { 24, 3 }, { 27, 3 }, { 30, 3.5 }, { 36, 4 } };
            double p = 0.125 * diameter + 0.25;
            for (int i = 0; i < pitch.GetLength(0); i++) if (Math.Abs(pitch[i, 0] - diameter) < 1e-6) p = pitch[i, 1];
            var d = diameter - 0.9382 * p;
            return Math.PI / 4 * d * d;
        }
    }
}

namespace Autodesk.AdvanceSteel.DotNetRoots.Units
{
    public class Unit { }
}
