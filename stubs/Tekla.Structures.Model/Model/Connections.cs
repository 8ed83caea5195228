// Stand-in for Tekla Structures' bolt groups and welds (host API, not served): the parts they join, their
// report properties, and for welds their types and sizes above and below the line.
using System.Collections;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Model
{
    public class BoltGroup : ModelObject
    {
        public Part PartToBoltTo { get; set; }
        public Part PartToBeBolted { get; set; }
        public double Length { get; set; }
        public ArrayList OtherPartsToBolt { get; set; } = new ArrayList();
        public ArrayList BoltPositions { get; set; } = new ArrayList();
        public Hashtable ReportProperties { get; } = new Hashtable();

        public bool GetDoubleReportProperties(ArrayList names, ref Hashtable values) => Read(names, values);
        public bool GetStringReportProperties(ArrayList names, ref Hashtable values) => Read(names, values);

        private bool Read(ArrayList names, Hashtable values)
        {
            bool found = false;
            foreach (string name in names)
                if (ReportProperties.ContainsKey(name)) { values[name] = ReportProperties[name]; found = true; }
            return found;
        }
    }

    public class BaseWeld : ModelObject
    {
        public enum WeldTypeEnum { WELD_TYPE_NONE, WELD_TYPE_FILLET, WELD_TYPE_BEVEL_GROOVE_SINGLE_V_BUTT, WELD_TYPE_PARTIAL_PENETRATION_SINGLE_BEVEL_BUTT_PLUS_FILLET, WELD_TYPE_BEVEL_GROOVE_SINGLE_BEVEL_BUTT, WELD_TYPE_STEEP_FLANKED_BEVEL_GROOVE_SINGLE_V_BUTT, WELD_TYPE_STEEP_FLANKED_BEVEL_GROOVE_SINGLE_BEVEL_BUTT, WELD_TYPE_BEVEL_BACKING }

        public ModelObject MainObject { get; set; }
        public ModelObject SecondaryObject { get; set; }
        public WeldTypeEnum TypeAbove { get; set; }
        public WeldTypeEnum TypeBelow { get; set; }
        public double SizeAbove { get; set; }
        public double SizeBelow { get; set; }
        public Solid Solid { get; set; } = new Solid();

        public Solid GetSolid() => Solid;
    }

    public class BentPlate : Part
    {
        public ConnectiveGeometry Geometry { get; set; } = new ConnectiveGeometry();
    }

    public class ConnectiveGeometry
    {
        public System.Collections.Generic.List<GeometrySection> Sections { get; } = new System.Collections.Generic.List<GeometrySection>();
        public GeometrySectionEnumerator GetGeometryEnumerator() => new GeometrySectionEnumerator(Sections);
    }

    public class GeometrySection
    {
        public object GeometryNode { get; set; }
    }

    public class GeometrySectionEnumerator : Tekla.Structures.Solid.ItemEnumerator<GeometrySection>
    {
        internal GeometrySectionEnumerator(System.Collections.Generic.IList<GeometrySection> s) : base(s) { }
    }

    public class PolygonNode
    {
        public Contour Contour { get; set; } = new Contour();
    }

    public class CylindricalSurfaceNode
    {
        public CylindricalSurface Surface { get; set; } = new CylindricalSurface();
    }

    public class CylindricalSurface
    {
        public double Radius { get; set; }
        public LineSegment SideBoundary1 { get; set; } = new LineSegment();
        public LineSegment SideBoundary2 { get; set; } = new LineSegment();
        public Vector EndFaceNormal1 { get; set; } = new Vector();
    }
}
