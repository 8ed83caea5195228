using System.Collections.Generic;
using CI.Geometry3D;

namespace GALVENO.GADrawingEntities
{
    /// <summary>
    /// Grid holding a single free polyline as its only X grid line; it has no Y lines.
    /// </summary>
    public class FreeLineGrid : GridBlock
    {
        /// <summary>
        /// Initializes new instance of <see cref="FreeLineGrid"/> class.
        /// </summary>
        public FreeLineGrid()
        {
            this.Initialize();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FreeLineGrid" /> class.
        /// </summary>
        /// <param name="freeLineGrid">
        /// The FreeLine Grid.
        /// </param>
        public FreeLineGrid(FreeLineGrid freeLineGrid)
            : base(freeLineGrid)
        {
        }

        #region Properties
        /// <summary>
        /// Gets the grid line type.
        /// </summary>
        /// <value>
        /// The grid line type.
        /// </value>
        public override LineGridType LineGridType => LineGridType.FreeLine;
        #endregion Properties

        #region Methods

        /// <summary>
        /// Prepare Gridlines collection
        /// </summary>
        /// <param name="polyLine">Polyline from input data</param>
        /// <param name="gridLines">Collection of gridlines</param>
        public void PrepareGridLines(IPolyLine3D polyLine, List<GridLine> gridLines)
        {
            // Null input or a polyline with no points adds no grid line.
            if (polyLine == null || gridLines == null)
            {
                return;
            }

            if (polyLine.Count < 1)
            {
                return;
            }

            // The whole polyline becomes one grid line, so a multi-segment path is labelled once.
            GridLine gridLine = new GridLine(polyLine);
            gridLine.Position = PositionOfLabel;
            gridLines.Add(gridLine);
        }

        /// <summary>
        /// Gets segments along X.
        /// </summary>
        /// <returns>A collection of Segments along X.</returns>
        public override IList<ISegment3D> GetSegmentsAlongX()
        {
            var segmentsCollection = new List<ISegment3D>();

            // Only the first X grid line is read; with no grid lines this index throws.
            foreach (var segment in this.GridLinesAlongX[0].GridGeometry.Segments)
            {
                segmentsCollection.Add(segment);
            }

            return segmentsCollection;
        }

        /// <summary>
        /// GetSegments along Y
        /// </summary>
        /// <returns>A collection of Segments along Y</returns>
        public override IList<ISegment3D> GetSegmentsAlongY()
        {
            // A free-line grid has no second direction, so the Y set is always empty.
            IList<ISegment3D> segmentsCollection = new List<ISegment3D>();

            return segmentsCollection;
        }

        /// <summary>
        /// Gets all segments like X and Y.
        /// </summary>
        /// <returns>
        /// A collection of Segments like X and Y.
        /// </returns>
        public override IList<ISegment3D> GetSegments()
        {
            IList<ISegment3D> segmentsCollection = new List<ISegment3D>();

            // Same as the X segments, since only the first X line holds geometry; the list is new
            // but the segments in it are the grid line's own objects.
            foreach (var segment in this.GridLinesAlongX[0].GridGeometry.Segments)
            {
                segmentsCollection.Add(segment);
            }
            return segmentsCollection;
        }

        /// <summary>
        /// Gets the shallow copy.
        /// </summary>
        /// <returns>The copy of <see cref="FreeLineGrid"/></returns>
        public override object GetShallowCopy()
        {
            // Goes through the copy constructor, which only passes the source to the base
            // constructor.
            return new FreeLineGrid(this);
        }

        #endregion Methods

        private void Initialize()
        {   Name = "FreeGrid";
        }

    }
}
