using System.Collections.Generic;
using CI.Geometry3D.GeometryModel;
using CI.GraphicModel.Strategy.SegmentStrategy;

namespace GALVENO.GADrawingEntities
{
    /// <summary>
    /// A stationing along a member: a dimension line over its parts, each part a segment with the
    /// stationing's length at its end.
    /// </summary>
    public class StationingDimensionLine : DimensionLineBase
    {
        public StationingDimensionLine(List<StationingData> stationingDimensionData)
        {
            this.StationingDimensionData = stationingDimensionData ?? new List<StationingData>();
        }

        public List<StationingData> StationingDimensionData { get; }

        public override SegmentStrategy TypeStrategy
        {
            get
            {
                return SegmentStrategy.StationingDimensionLine;
            }
        }
    }
}
