// Stand-in for Tekla Structures' reinforcement (host API, not served): bars with grade, size, hooks and the
// polylines they run along.
using System.Collections;
using System.Linq;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Model
{
    public abstract class Reinforcement : ModelObject
    {
        public string Name { get; set; } = "";
        public string Grade { get; set; } = "";
        public string Size { get; set; } = "";
        public ModelObject Father { get => GetFatherComponent(); set => ((ModelObject)value)?.AddChild(this); }
        public RebarHookData StartHook { get; set; } = new RebarHookData();
        public RebarHookData EndHook { get; set; } = new RebarHookData();
        public Material Material => new Material { MaterialString = Grade };
        public Polygon Polygon { get; set; } = new Polygon();

        /// <summary>The bar's shape: its polygon's points, with or without the hook legs (the stand-in draws no hooks).</summary>
        public virtual ArrayList GetRebarGeometries(bool withHooks)
        {
            double.TryParse(Size, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var d);
            return new ArrayList { new RebarGeometry(new PolyLine(Polygon.Points.Cast<Point>()), d) };
        }

        public ArrayList GetGeometries(bool withHooks) => GetRebarGeometries(withHooks);
    }

    public class SingleRebar : Reinforcement { }

    public class RebarGroup : Reinforcement { }

    public class Polygon
    {
        public ArrayList Points { get; set; } = new ArrayList();
    }

    public class RebarGeometry
    {
        public RebarGeometry(PolyLine shape, double diameter) { Shape = shape; Diameter = diameter; }
        public PolyLine Shape { get; }
        public double Diameter { get; }
        public ArrayList BendingRadiuses { get; set; } = new ArrayList();
    }

    public class RebarHookData
    {
        public RebarHookShapeEnum Shape { get; set; } = RebarHookShapeEnum.NO_HOOK;
        public double Angle { get; set; }
        public double Length { get; set; }
        public double Radius { get; set; }

        public enum RebarHookShapeEnum { NO_HOOK }
    }
}
