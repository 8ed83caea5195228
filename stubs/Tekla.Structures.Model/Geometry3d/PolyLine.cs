// Stand-in for Tekla Structures' Geometry3d.PolyLine (host API, not served): a list of points.
using System.Collections;
using System.Collections.Generic;

namespace Tekla.Structures.Geometry3d
{
    public class PolyLine
    {
        public PolyLine(IEnumerable<Point> points) { Points = new ArrayList(new List<Point>(points)); }
        public ArrayList Points { get; }
    }
}
