// Stand-in for Tekla Structures' reinforcement (host API, not served): single rebars and rebar groups that a
// part holds, with the geometries (the bars' polylines, with and without their hooks) set on them.
using System.Collections;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Model
{
    public abstract class Reinforcement : ModelObject
    {
        public string Grade { get; set; } = "";
        public string Size { get; set; } = "";
        public ModelObject Father { get; set; }
        public RebarHookData StartHook { get; set; } = new RebarHookData();
        public RebarHookData EndHook { get; set; } = new RebarHookData();
        public ArrayList GeometriesWithHooks { get; set; } = new ArrayList();
        public ArrayList GeometriesWithoutHooks { get; set; } = new ArrayList();

        public ArrayList GetRebarGeometries(bool withHooks) => withHooks ? GeometriesWithHooks : GeometriesWithoutHooks;
    }

    public class SingleRebar : Reinforcement { }

    public class RebarGroup : Reinforcement { }

    public class RebarHookData
    {
        public enum RebarHookShapeEnum { NO_HOOK, HOOK_90_DEGREES, HOOK_135_DEGREES, HOOK_180_DEGREES, CUSTOM_HOOK }

        public RebarHookShapeEnum Shape { get; set; } = RebarHookShapeEnum.NO_HOOK;
        public double Angle { get; set; }
        public double Length { get; set; }
        public double Radius { get; set; }
    }

    public class RebarGeometry
    {
        public double Diameter { get; set; }
        public ArrayList BendingRadiuses { get; set; } = new ArrayList();
        public PolyLine Shape { get; set; } = new PolyLine();
    }

    public class PolyLine
    {
        public ArrayList Points { get; set; } = new ArrayList();
    }
}
