// Stand-in for Revit's element locations and curves: a line between two points.
namespace Autodesk.Revit.DB
{
    public class Location { }

    public class LocationCurve : Location
    {
        public LocationCurve(Curve curve) { Curve = curve; }
        public Curve Curve { get; }
    }

    public abstract class Curve
    {
        public abstract XYZ GetEndPoint(int index);
    }

    public class Line : Curve
    {
        private readonly XYZ start, end;
        public Line(XYZ start, XYZ end) { this.start = start; this.end = end; }
        public override XYZ GetEndPoint(int index) => index == 0 ? start : end;

        /// <summary>The unit vector from the line's start to its end.</summary>
        public XYZ Direction => (end - start) * (1 / (end - start).GetLength());
    }
}
