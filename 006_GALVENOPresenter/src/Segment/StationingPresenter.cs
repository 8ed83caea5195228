/*
 * Exposes the stationing pieces of a StationingDimensionLine to a stationing drawing strategy,
 * indexed from 0 to StationingCount - 1.
 */
using GALVENO.GADrawingEntities;
using CI.Geometry3D;
using CI.GraphicModel.Strategy.SegmentStrategy;
using CI.DataModel;
using GALVENO.PresentationStrategy;
using CI.GraphicModel;

namespace GALVENO.Presenter.Segment
{
    public class StationingPresenter : DimensionPresenterBase, IStationingDrawStrategyData
    {
        public StationingPresenter(StationingDimensionLine stationingDimension)
            : base(stationingDimension)
        {

        }

        #region PresenterState
        public int StationingCount
        {
            get
            {
                // Casts the base class's DimensionLine back to the stationing type that was passed
                // to the constructor.
                return (DimensionLine as StationingDimensionLine).StationingDimensionData.Count;
            }
        }
        #endregion
        #region IStationingDrawStrategyData Members

        public ISegment3D GetStationingSegmentData(int index, ref double length)
        {
            // The segment's length is returned through the ref parameter, and the segment itself
            // is the return value.
            length = (DimensionLine as StationingDimensionLine).StationingDimensionData[index].Length;
            return (DimensionLine as StationingDimensionLine).StationingDimensionData[index].StationingSegment;
        }
        #endregion
    }


}
