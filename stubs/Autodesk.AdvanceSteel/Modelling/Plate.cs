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
        public Point3d[] Outline { get; set; }

        /// <summary>A plate whose outline is the polygon, in the polygon's plane (from its first three vertices).</summary>
        public static Plate Create(Polyline3d polygon)
        {
            var v = polygon.Vertices;
            var normal = v.Length < 3 ? new Vector3d(0, 0, 1) : (v[1] - v[0]).CrossProduct(v[2] - v[0]).Normalize();
            return new Plate(new Plane(v.Length > 0 ? v[0] : new Point3d(), normal), v);
        }

        /// <summary>The normal of the plate's plane.</summary>
        public Vector3d PlateNormal => Plane.Normal;

        /// <summary>The outline of the plate's base contour (one contour: the outline).</summary>
        public void GetBaseContourPolygon(int index, ref Polyline3d polygon) => polygon = new Polyline3d(Outline, null, true, true);
        public double Thickness { get; set; }
        public double Portioning { get; set; }
        public bool TopIsZPositive { get; set; } = true;
        public string Name { get; set; } = "";
        public string GetName() => Name;
        public override FilerObject.eObjectType Type() => FilerObject.eObjectType.kPlate;

        /// <summary>The outline as a closed polyline in world coordinates (the stand-in keeps it so).</summary>
        public Polyline3d GetOuterContour(Matrix3d coordinateSystem, bool outputInWorld, bool closed) => new Polyline3d(Outline, null, closed, true);
    }

    public class FoldedPlate : AtomicElement
    {
        public List<PlateFold> PlateFolds { get; } = new List<PlateFold>();
        public List<PlateFoldRelation> Relations { get; } = new List<PlateFoldRelation>();
        public double Thickness { get; set; }
        public PlateFold[] GetAllFolds() => PlateFolds.ToArray();
        public PlateFoldRelation[] GetAllFoldRelations() => Relations.ToArray();
        public override FilerObject.eObjectType Type() => FilerObject.eObjectType.kFoldedPlate;
    }

    /// <summary>One fold of a folded plate: a plate of its own, in its own coordinate system (CS).</summary>
    public class PlateFold : Plate
    {
        public PlateFold() : base(new Plane(), new Point3d[0]) { }
        public double Offset { get; set; }
        public Matrix3d CoordinateSystem { get => CS; set => CS = value; }
        public string Id => Handle;

        public Vector3d Normal { get { CoordinateSystem.GetCoordSystem(out _, out _, out _, out var z); return z; } }
        public override eObjectType Type() => eObjectType.kUnknown;
    }

    public class PlateFoldRelation : FilerObject
    {
        public double BendRadius { get; set; }
        public double BendAngle { get; set; }
        public Line3d AxisEdge { get; set; } = new Line3d();
        public string Id => Handle;

        /// <summary>The fold that the bend moves and the fold that drives it.</summary>
        public PlateFold DrivenPlate { get; set; }
        public PlateFold DriverPlate { get; set; }
        public double Radius => BendRadius;
        public double Angle => BendAngle;

        /// <summary>The box around the bend's axis edge.</summary>
        public Extents GeomExtents => new Extents(
            new Point3d(System.Math.Min(AxisEdge.StartPoint.x, AxisEdge.EndPoint.x), System.Math.Min(AxisEdge.StartPoint.y, AxisEdge.EndPoint.y), System.Math.Min(AxisEdge.StartPoint.z, AxisEdge.EndPoint.z)),
            new Point3d(System.Math.Max(AxisEdge.StartPoint.x, AxisEdge.EndPoint.x), System.Math.Max(AxisEdge.StartPoint.y, AxisEdge.EndPoint.y), System.Math.Max(AxisEdge.StartPoint.z, AxisEdge.EndPoint.z)));
        public override eObjectType Type() => eObjectType.kUnknown;
    }
}
