// Stand-in for Advance Steel's Modelling plates (host API, not served): a plate given by its plane, outline and
// thickness, and plates folded from several such.
using System.Collections.Generic;
using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.ConstructionTypes;
using Autodesk.AdvanceSteel.Geometry;

namespace Autodesk.AdvanceSteel.Modelling
{
    public class Plate : AtomicElement
    {
        public Plate(Plane plane, Point3d[] outline) { Plane = plane; Outline = outline; }
        public Plane Plane { get; }
        public Point3d[] Outline { get; }
        public double Thickness { get; set; }
        public double Portioning { get; set; }
        public bool TopIsZPositive { get; set; } = true;
        public string Name { get; set; } = "";
        public string GetName() => Name;
        public override FilerObject.eObjectType Type() => FilerObject.eObjectType.kPlate;

        /// <summary>The outline as a closed polyline in world coordinates (the stand-in keeps it so).</summary>
        public Polyline3d GetOuterContour(Matrix3d coordinateSystem, bool outputInWorld, bool closed) => new Polyline3d(Outline, null, closed, true);
        public Polyline3d Polyline(Matrix3d coordinateSystem, bool outputInWorld, bool closed, Modeler.BodyContext.eBodyContext context) => new Polyline3d(Outline, null, closed, true);
    }

    public class FoldedPlate : AtomicElement
    {
        public List<Plate> Folds { get; } = new List<Plate>();
        public List<PlateFold> PlateFolds { get; } = new List<PlateFold>();
        public List<PlateFoldRelation> Relations { get; } = new List<PlateFoldRelation>();
        public double Thickness { get; set; }
        public Plate[] GetAllFolds() => Folds.ToArray();
        public PlateFold[] GetPlateFold() => PlateFolds.ToArray();
        public PlateFoldRelation[] GetPlateFoldRelation() => Relations.ToArray();
        public override FilerObject.eObjectType Type() => FilerObject.eObjectType.kFoldedPlate;
    }

    public class PlateFold : FilerObject
    {
        public double Thickness { get; set; }
        public double Offset { get; set; }
        public bool VectorPut { get; set; } = true;
        public Point3d[] Outline { get; set; } = new Point3d[0];
        public Matrix3d CoordinateSystem { get; set; } = new Matrix3d();
        public string Id => Handle;

        public Vector3d Normal { get { CoordinateSystem.GetCoordSystem(out _, out _, out _, out var z); return z; } }
        public Modeler.BodyContext.eBodyContext GetBaseBodyContext() => Modeler.BodyContext.eBodyContext.kNormal;
        public Polyline3d GetProfileCrossSectionLines(Matrix3d cs, bool world, bool closed, Modeler.BodyContext.eBodyContext context) => new Polyline3d(Outline, null, closed, true);
        public Polyline3d GetWorldPolylines(Modeler.BodyContext.eBodyContext context, bool world, bool closed, Modeler.BodyContext.eBodyContext body) => new Polyline3d(Outline, null, closed, true);
        public override eObjectType Type() => eObjectType.kUnknown;
    }

    public class PlateFoldRelation : FilerObject
    {
        public PlateFold PlateFold0 { get; set; }
        public PlateFold PlateFold1 { get; set; }
        public double BendRadius { get; set; }
        public double BendAngle { get; set; }
        public Line3d AxisEdge { get; set; } = new Line3d();
        public string Id => Handle;
        public double AxisBendL2G() => BendAngle;
        public override eObjectType Type() => eObjectType.kUnknown;
    }
}
