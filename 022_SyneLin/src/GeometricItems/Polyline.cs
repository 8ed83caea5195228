using System.Collections.Generic;
using System.Linq;

namespace SyneLin.GeometricItems
{
    /// <summary>
    /// A polyline of the geometric items: its segments, the first of which is its start point.
    /// </summary>
    public class Polyline
    {
        public Polyline()
        {
            Segments = new List<Segment>();
        }

        /// <summary>Creates an empty polyline with room for the given number of segments.</summary>
        public Polyline(int capacity)
        {
            Segments = new List<Segment>(capacity);
        }

        /// <summary>Creates a copy of the polyline; its segments are copied too.</summary>
        public Polyline(Polyline source)
        {
            Segments = source.Segments
                .Select(s => new Segment { Type = s.Type, Coordinates = s.Coordinates == null ? null : new List<double>(s.Coordinates) })
                .ToList();
        }

        public IList<Segment> Segments { get; set; }

        /// <summary>Creates a copy of the polyline; its segments are copied too.</summary>
        public Polyline Clone()
        {
            return new Polyline(this);
        }
    }
}
