// Stand-in for Revit's UV: a pair of values (a point on a curve's graph or a surface).
namespace Autodesk.Revit.DB
{
    public class UV
    {
        public UV(double u, double v) { U = u; V = v; }

        public double U { get; }
        public double V { get; }
    }
}
