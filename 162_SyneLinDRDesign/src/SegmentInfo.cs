using System.Windows;
using CI.Geometry2D;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// A piece of one segment of a bar's line that lies in one member part: the segment, the part,
    /// where the piece starts and ends along the segment (0 at its start, 1 at its end) and the
    /// piece's end point. The calculator names the positions both ways (StartPosition/EndPosition
    /// and StartInDistance/EndInDistance); they are the same values.
    /// </summary>
    public class SegmentInfo
    {
        public ISegment2D Segment { get; set; }

        public MemberPart2D MemberPart { get; set; }

        public double StartPosition { get; set; }

        public double EndPosition { get; set; }

        public Point EndPoint { get; set; }

        public double StartInDistance
        {
            get { return StartPosition; }
            set { StartPosition = value; }
        }

        public double EndInDistance
        {
            get { return EndPosition; }
            set { EndPosition = value; }
        }
    }
}
