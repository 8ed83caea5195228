using System;
using System.Collections.Generic;
using CI.Geometry3D;

namespace StructuralModelTools
{
    public static partial class Reinforcement3DOperations
    {
        /// <summary>
        /// Relative positions of the segments of one 3D polyline, kept in a list by index. Parent
        /// is only stored, and nothing here checks that the segments belong to it.
        /// </summary>
        public class PolyLine3DRelativePositions
        {
            private IPolyLine3D parent;
            private List<Segment3DRelativePositions> segments;

            public PolyLine3DRelativePositions()
            {
                segments = new List<Segment3DRelativePositions>();
            }

            public PolyLine3DRelativePositions(IPolyLine3D _parent)
            {
                segments = new List<Segment3DRelativePositions>();
                parent = _parent;
            }

            public IPolyLine3D Parent
            {
                get
                {
                    return parent;
                }
                set
                {
                    parent = value;
                }
            }

            public int Count
            {
                get
                {
                    // Reports 0 rather than throwing if segments is null.
                    if (segments == null)
                        return 0;

                    return segments.Count;
                }
            }

            public IEnumerable<Segment3DRelativePositions> Segments
            {
                get
                {
                    // Returns the internal list itself, not a copy.
                    return segments;
                }
            }

            public Segment3DRelativePositions this[int index]
            {
                get
                {
                    return (segments[index]);
                }
                set
                {
                    segments[index] = value;
                }
            }

            public void Add(Segment3DRelativePositions segment)
            {
                segments.Add(segment);
            }

            public void Clear()
            {
                segments.Clear();
            }

            public void Insert(int index, Segment3DRelativePositions item)
            {
                segments.Insert(index, item);
            }

            public void RemoveAt(int index)
            {
                // IndexOf returns -1 for a missing segment, so Remove of an absent segment throws
                // here instead of returning -1.
                if (index == -1)
                    throw new ArgumentOutOfRangeException("index");

                segments.RemoveAt(index);
            }

            /// <summary>
            /// Returns the index the segment had before it was removed.
            /// </summary>
            public int Remove(Segment3DRelativePositions segment)
            {
                int index = segments.IndexOf(segment);
                this.RemoveAt(index);
                return index;
            }
        }



        /// <summary>
        /// Start and end positions on one parent segment. Values are stored as given, with no check
        /// of their range or order.
        /// </summary>
        public abstract class Segment3DRelativePositions
        {
            private ISegment3D parent;
            private double startPosition;
            private double endPosition;

            protected Segment3DRelativePositions()
            {
                parent = null;
                startPosition = 0.0;
                endPosition = 0.0;
            }

            protected Segment3DRelativePositions(ISegment3D _parent)
            {
                parent = _parent;
                startPosition = 0.0;
                endPosition = 0.0;
            }

            protected Segment3DRelativePositions(double _startPosition, double _endPosition)
            {
                parent = null;
                startPosition = _startPosition;
                endPosition = _endPosition;
            }

            protected Segment3DRelativePositions(ISegment3D _parent, double _startPosition, double _endPosition)
            {
                parent = _parent;
                startPosition = _startPosition;
                endPosition = _endPosition;
            }

            public ISegment3D Parent
            {
                get
                {
                    return parent;
                }
                set
                {
                    parent = value;
                }
            }

            public double StartPosition
            {
                get
                {
                    return startPosition;
                }
                set
                {
                    startPosition = value;
                }
            }

            public double EndPosition
            {
                get
                {
                    return endPosition;
                }
                set
                {
                    endPosition = value;
                }
            }
        }

        public class LineSegment3DRelativePositions : Segment3DRelativePositions
        {
            public LineSegment3DRelativePositions() : base()
            {

            }

            public LineSegment3DRelativePositions(ISegment3D _parent) : base(_parent)
            {

            }

            public LineSegment3DRelativePositions(double _startPosition, double _endPosition) : base(_startPosition, _endPosition)
            {

            }

            public LineSegment3DRelativePositions(ISegment3D _parent, double _startPosition, double _endPosition) : base(_parent, _startPosition, _endPosition)
            {

            }
        }

        /// <summary>
        /// Pairs a plane intersection with its relative position along the polyline.
        /// </summary>
        internal class PlaneIntersectionResult
        {
            internal PlaneIntersectionOperation.PlaneIntersection Result;
            internal double RelativePositionOnPolyLine3D;

            public PlaneIntersectionResult()
            {

            }

            public PlaneIntersectionResult(PlaneIntersectionOperation.PlaneIntersection _result, double _relativePositionOnPolyLine3D)
            {
                Result = _result;
                RelativePositionOnPolyLine3D = _relativePositionOnPolyLine3D;
            }
        }
    }
}
