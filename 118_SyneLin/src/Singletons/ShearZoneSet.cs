/*
 * Groups shear zones into a trimmed end zone, a crossing zone, intermediate zones and a direction.
 * A null intermediate list becomes an empty list, so readers can iterate it without a null check.
 */
using AnalysisModel;
using System.Collections.Generic;

namespace Singletons
{
    internal sealed class ShearZoneSet
    {
        public ShearZoneSet(IShearZone trimmedEndZone, IShearZone crossingZone, IList<IShearZone> intermediateZones, ToggleState direction)
        {
            TrimmedEndZone = trimmedEndZone;
            CrossingZone = crossingZone;
            IntermediateZones = intermediateZones ?? new List<IShearZone>();
            Direction = direction;
        }

        public IShearZone TrimmedEndZone { get; set; }

        public IShearZone CrossingZone { get; set; }

        public IList<IShearZone> IntermediateZones { get; set; }

        public ToggleState Direction { get; set; }

    }
}
