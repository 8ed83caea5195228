using System.Collections.Generic;
using System.Windows.Media;
using CI.DataModel;
using CI.Geometry3D;
using CI.GraphicModel;

namespace GALVENO.GADrawingEntities
{
    /// <summary>
    /// A block of construction grid lines placed at Origin: its lines along X and Y, and how they
    /// and their labels are drawn. The kinds of grid give their lines and segments.
    /// </summary>
    public abstract class GridBlock : ElementBase
    {
        protected GridBlock()
        {
            Origin = new Point3D(0, 0, 0);
            GridLinesAlongX = new List<GridLine>();
            GridLinesAlongY = new List<GridLine>();
        }

        /// <summary>
        /// A copy of the source's placement, drawing settings and grid lines.
        /// </summary>
        protected GridBlock(GridBlock source)
        {
            Name = source.Name;
            Origin = new Point3D(source.Origin.X, source.Origin.Y, source.Origin.Z);
            GridLinesAlongX = new List<GridLine>(source.GridLinesAlongX);
            GridLinesAlongY = new List<GridLine>(source.GridLinesAlongY);
            PositionOfLabel = source.PositionOfLabel;
            GridColor = source.GridColor;
            LineStyle = source.LineStyle;
            LabelSize = source.LabelSize;
            LabelShift = source.LabelShift;
            IsShowDimension = source.IsShowDimension;
            EntitySelectable = source.EntitySelectable;
        }

        public IPoint3D Origin { get; set; }

        public List<GridLine> GridLinesAlongX { get; set; }

        public List<GridLine> GridLinesAlongY { get; set; }

        public LabelPosition PositionOfLabel { get; set; }

        public Color GridColor { get; set; } = Colors.Gray;

        public LinePattern LineStyle { get; set; }

        public double LabelSize { get; set; } = 1.0;

        public double LabelShift { get; set; }

        public bool IsShowDimension { get; set; }

        public bool EntitySelectable { get; set; } = true;

        public abstract LineGridType LineGridType { get; }

        public abstract IList<ISegment3D> GetSegmentsAlongX();

        public abstract IList<ISegment3D> GetSegmentsAlongY();

        public abstract IList<ISegment3D> GetSegments();

        /// <summary>
        /// Each segment, given in the grid's local system, becomes one grid line in the global
        /// system (localGlobalMatrix), of the given kind and colour.
        /// </summary>
        protected void TransformSegmentToGridLine(IList<ISegment3D> segments, List<GridLine> gridLines, IMatrix44 localGlobalMatrix, GridLineType gridLineType, Color color)
        {
            foreach (ISegment3D segment in segments)
            {
                IPolyLine3D geometry = new PolyLine3D(new[] { localGlobalMatrix.TransformToGCS(segment) });
                gridLines.Add(new GridLine(geometry) { TypeOfGridLine = gridLineType, GridLineColor = color });
            }
        }
    }
}
