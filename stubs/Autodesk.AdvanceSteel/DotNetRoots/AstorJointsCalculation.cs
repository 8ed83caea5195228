// Stand-in for Advance Steel's DotNetRoots (host API, not served): bolt data lookups and units.
using System.Collections.Generic;

namespace Autodesk.AdvanceSteel.DotNetRoots.DatabaseAccess
{
    public class AstorJointsCalculation
    {
        public static AstorJointsCalculation Instance { get; } = new AstorJointsCalculation();

        /// <summary>The host's bolt table: tensile stress areas by bolt type and diameter, as the model sets them.</summary>
        public Dictionary<(string BoltType, double Diameter), double> TensileStressAreas { get; } = new Dictionary<(string, double), double>();

        public double getBoltTensileStressArea(string boltType, double diameter, bool useTable) => TensileStressAreas[(boltType, diameter)];
    }
}

namespace Autodesk.AdvanceSteel.DotNetRoots.Units
{
    public class Unit { }
}
