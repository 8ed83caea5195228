using System.Collections.Generic;
using SyneLin.Common;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>The unit tables of the DRD model's result wrappers.</summary>
    public static class ModelUnitsResource
    {
        /// <summary>A new, empty unit table for a wrapper to fill.</summary>
        public static MyUnitPropertyTable GetUnitPropertyTable()
        {
            return new MyUnitPropertyTable();
        }

        /// <summary>Gives the property the unit in the table; a second call for the same property replaces the first.</summary>
        public static void AddEntry(this Dictionary<string, int> table, string propertyName, UnitType unit)
        {
            table[propertyName] = (int)unit;
        }
    }
}
