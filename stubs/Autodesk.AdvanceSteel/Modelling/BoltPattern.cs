// Stand-in for Advance Steel's Modelling connection objects (host API, not served): bolt and anchor patterns
// and weld points, with the objects they join.
using System.Collections.Generic;
using System.Linq;
using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.CADLink.Database;
using Autodesk.AdvanceSteel.Geometry;
using Autodesk.AdvanceSteel.ConstructionTypes;

namespace Autodesk.AdvanceSteel.Modelling
{
    public abstract class BoltPattern : ActiveConstructionElement
    {
        public double ScrewDiameter { get; set; }
        public string Standard { get; set; } = "";
        public Point3d[] Midpoints { get; set; } = new Point3d[0];
        public Point3d CenterPoint => Midpoints.Length == 0 ? new Point3d() : new Point3d(Midpoints.Average(p => p.x), Midpoints.Average(p => p.y), Midpoints.Average(p => p.z));
        public void GetMidpoints(out Point3d[] points) => points = Midpoints.ToArray();
    }

    public class ScrewBoltPattern : BoltPattern
    {
        /// <summary>The bolt set's dimensions, type, material and assembly location, as the model sets them.</summary>
        public double BoltHeadDiameter { get; set; }
        public double BoltHeadHeight { get; set; }
        public double MaxTopDiameter { get; set; }
        public double NutHeight { get; set; }
        public double HoleTolerance { get; set; }
        public double ScrewLength { get; set; }
        public string ScrewBoltType { get; set; } = "";
        public string Material { get; set; } = "";
        public AtomicElement.eAssemblyLocation AssemblyLocation { get; set; }

        public override FilerObject.eObjectType Type() => FilerObject.eObjectType.kScrewBoltPattern;
        public override bool IsKindOf(FilerObject.eObjectType type) => type == FilerObject.eObjectType.kBoltPattern || base.IsKindOf(type);
    }

    /// <summary>The kinds of bolt sets, each reporting its own object type.</summary>
    public class FinitRectScrewBoltPattern : ScrewBoltPattern
    {
        public override FilerObject.eObjectType Type() => FilerObject.eObjectType.kFinitRectScrewBoltPattern;
    }

    public class InfinitRectScrewBoltPattern : ScrewBoltPattern
    {
        public override FilerObject.eObjectType Type() => FilerObject.eObjectType.kInfinitRectScrewBoltPattern;
    }

    public class InfinitMidScrewBoltPattern : ScrewBoltPattern
    {
        public override FilerObject.eObjectType Type() => FilerObject.eObjectType.kInfinitMidScrewBoltPattern;
    }

    public class CircleScrewBoltPattern : ScrewBoltPattern
    {
        public override FilerObject.eObjectType Type() => FilerObject.eObjectType.kCircleScrewBoltPattern;
    }

    public class AnchorPattern : ScrewBoltPattern
    {
        public override FilerObject.eObjectType Type() => FilerObject.eObjectType.kAnchorPattern;
    }

    public class WeldPattern : ActiveConstructionElement
    {
        public override FilerObject.eObjectType Type() => FilerObject.eObjectType.kUnknown;

        public enum eSeamPosition { kUpperSeam, kMiddleSeam, kAllAround }

        /// <summary>The seams' weld types, as the model sets them; the middle seam is the lower one.</summary>
        public eWeldType UpperWeldType { get; set; }
        public eWeldType LowerWeldType { get; set; }
        public eWeldType GetWeldType(eSeamPosition position) => position == eSeamPosition.kMiddleSeam ? LowerWeldType : UpperWeldType;

        public enum eWeldType
        {
            kFillet, kFilletWeld, kBevel, kSquare, kV, kVWeld, kUWeld, kHVWeld, kDoubleVWeld, kDoubleUWeld, kFlangeWelding,
            kFlare_V_Bevel, kHVWeld2MaterialsOutside, kVWeld2MaterialsOutside, kMidddleCandU, kPlateEdge, kPointIn,
            kPWeldFlat, kPWeldFree, kPWeldHorizontal, kPWeldOver, kPWeldTilted, kPWeldUnder, kPWeldVertical, kSimpleModel,
            kSketchedDemo1, kSketchedDemo2, kSketchedDemo3, kSketchedDemo4, kSketchedDemo5, kSketchedDemo6, kSketchedDemo7,
            _01_Butt_Tee_Stg_Fillet, _07_Lap_Fillet, _08_Tee_Lap_Fillet, _011E_C_joint__900_V_ext, _011I_C_joint__900_V_int,
            _012E_C_joint__900_U_ext, _012I_C_joint__900_U_int, _013E_C_joint__900_HV_ext, _013I_C_joint__900_HV_int,
            _14_Edge_Dbl_Fillet_Sgl_Prep, _15_Edge_Dbl_Fillet_Dbl_Prep, _16_Groove_Fillet, _17_Square_Prep_Double_Fillet,
            _18_Double_Prep_Double_Fillet, _19_Transition_Tee_to_Angle, _20_Sgl_Bevel_Corner_and_Groove,
        }
    }

    public class WeldPoint : WeldPattern
    {
        public double Thickness { get; set; }
        public override FilerObject.eObjectType Type() => FilerObject.eObjectType.kWeldPoint;
    }
}
