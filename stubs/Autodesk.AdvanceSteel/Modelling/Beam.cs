// Stand-in for Advance Steel's Modelling beams (host API, not served): members with profile, end points and
// the features (shortenings, notches) and connection objects attached to them.
using System.Collections.Generic;
using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.CADLink.Database;
using Autodesk.AdvanceSteel.ConstructionTypes;
using Autodesk.AdvanceSteel.Geometry;

namespace Autodesk.AdvanceSteel.Modelling
{
    public abstract class Beam : AtomicElement
    {
        protected Beam(string profName, Point3d start, Point3d end) { ProfName = profName; StartPoint = start; EndPoint = end; }

        /// <summary>
        /// The beam's coordinate system (CS) at its start, as the host sets it from the beam's points and orientation:
        /// x along the beam, z toward the orientation (square to x), y = z × x. A beam with no length or orientation keeps its CS.
        /// </summary>
        protected void SetAxes(Vector3d orientation)
        {
            var x = (EndPoint - StartPoint).Normalize();
            var z = orientation - x * orientation.DotProduct(x);
            if (x.GetLength() == 0 || z.GetLength() < 1e-9) return;
            z.Normalize();
            CS = new Matrix3d().SetCoordSystem(StartPoint, x, z.CrossProduct(x), z);
        }

        public string ProfName { get; set; }
        public Point3d StartPoint { get; set; }
        public Point3d EndPoint { get; set; }
        public eRefAxis RefAxis { get; set; }
        public double Angle { get; set; }
        public double Rotation => Angle;
        public bool Mirror { get; set; }
        public Vector2d Offsets { get; set; } = new Vector2d();
        public string ProfileName => ProfName;
        public Point3d CenterPoint => new Point3d((StartPoint.x + EndPoint.x) / 2, (StartPoint.y + EndPoint.y) / 2, (StartPoint.z + EndPoint.z) / 2);

        /// <summary>The member's system at its start: x along the member, z as the coordinate system's z.</summary>
        public Matrix3d PhysCSStart
        {
            get
            {
                CS.GetCoordSystem(out _, out _, out _, out var z);
                var x = (EndPoint - StartPoint).Normalize();
                var y = z.CrossProduct(x).Normalize();
                return new Matrix3d().SetCoordSystem(StartPoint, x, y, x.CrossProduct(y));
            }
        }


        /// <summary>The system line's coordinate system at the start (the stand-in's system and physical axes coincide).</summary>
        public Matrix3d SysCSStart => PhysCSStart;

        public bool IsCrossSectionMirrored => Mirror;
        public bool CrossSectionMirrored => Mirror;

        public Point3d GetPointAtStart() => StartPoint;
        public Point3d GetPointAtEnd() => EndPoint;
        /// <summary>The features (shortenings, notches) the model puts on the beam.</summary>
        public List<ObjectId> Features { get; } = new List<ObjectId>();
        public List<ObjectId> GetFeatures(bool includeInherited) => new List<ObjectId>(Features);
        public override bool IsKindOf(FilerObject.eObjectType type) => type == FilerObject.eObjectType.kBeam || base.IsKindOf(type);

        public enum eEnd { kStart, kEnd, kEndA = kStart, kEndB = kEnd }
        public enum eRefAxis { }
    }

    public class StraightBeam : Beam
    {
        public StraightBeam(string profName, Point3d start, Point3d end, Vector3d vOrientation) : base(profName, start, end) { SetAxes(vOrientation); }
        public override FilerObject.eObjectType Type() => FilerObject.eObjectType.kStraightBeam;
    }

    public class PolyBeam : Beam
    {
        public PolyBeam(string profName, Polyline3d polyline, Vector3d vOrientation)
            : base(profName, polyline.Vertices[0], polyline.Vertices[polyline.Vertices.Length - 1]) { Polyline = polyline; SetAxes(vOrientation); }
        public Polyline3d Polyline { get; }
        public override FilerObject.eObjectType Type() => FilerObject.eObjectType.kPolyBeam;
    }

    /// <summary>A beam made of several element beams.</summary>
    public abstract class CompoundBeam : Beam
    {
        protected CompoundBeam(string profName, Point3d start, Point3d end) : base(profName, start, end) { }
        public List<MainAlias> Elements { get; } = new List<MainAlias>();
        public void getCompoundElements(out MainAlias[] elements) => elements = Elements.ToArray();
    }

    public class CompoundStraightBeam : CompoundBeam
    {
        public CompoundStraightBeam(string profName, Point3d start, Point3d end, Vector3d vOrientation) : base(profName, start, end) { SetAxes(vOrientation); }
        public override FilerObject.eObjectType Type() => FilerObject.eObjectType.kCompoundStraightBeam;
        public override bool IsKindOf(FilerObject.eObjectType type) => type == FilerObject.eObjectType.kCompoundBeam || base.IsKindOf(type);
    }

    public class BeamShortening : ConstructionElement
    {
        public Beam.eEnd ShortEnd { get; set; }
        public Beam.eEnd End => ShortEnd;
        public override eObjectType Type() => eObjectType.kBeamShortening;
    }

    public class BeamMultiContourNotch : ConstructionElement
    {
        /// <summary>The notch's contour, its normal, its clip depths and the beam end it cuts, as the model sets them.</summary>
        public Polyline3d Contour { get; set; } = new Polyline3d();
        public Vector3d Normal { get; set; } = new Vector3d(0, 0, 1);
        public double UpperClip { get; set; }
        public double LowerClip { get; set; }
        public Beam.eEnd End { get; set; }
        /// <summary>The notch's width, as the model sets it.</summary>
        public double Width { get; set; }
        public Polyline3d GetPolygon() => Contour;
        public double GetUpperClip() => UpperClip;
        public double GetLowerClip() => LowerClip;

        public override eObjectType Type() => eObjectType.kBeamMultiContourNotch;
    }
}
