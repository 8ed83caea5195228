using GALVENO.GADrawingEntities;
using CI.Geometry3D;
using CI.GraphicModel.Strategy.SegmentStrategy;

namespace GALVENO.Presenter.Segment
{
    /// <summary>
    /// class for aligned dimension presenter.
    /// </summary>
    public class AlignedDimensionPresenter : DimensionPresenterBase, IAlignedDimensionDrawStrategyData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AlignedDimensionPresenter"/> class.
        /// </summary>
        /// <param name="alignedDimensionLine">aligned dimension line.</param>
        public AlignedDimensionPresenter(AlignedDimensionLine alignedDimensionLine) : base(alignedDimensionLine)
        {

        }

        /// <summary>
        /// Gets the dimension geometry.
        /// </summary>
        /// <value>
        /// The dimension geometry.
        /// </value>
        public ISegment3D DimensionGeometry
        {
            get
            {
                // The cast yields null when the wrapped line is not an AlignedDimensionLine, for
                // example after DataElement was set to another line type, and reading this
                // property then throws.
                return (this.DimensionLine as AlignedDimensionLine).DimensionGeometry;
            }
        }
    }
}
