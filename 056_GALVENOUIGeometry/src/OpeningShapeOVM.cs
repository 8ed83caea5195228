using System.Windows;
using CI.Common.UnitConverters;
using CI.DataModel;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.CrossSection;

namespace GALVENO.UI.Geometry
{
    /// <summary>
    /// view model of shape "O" opening shape
    /// </summary>
    public class OpeningShapeOVM : OpeningGeneralShapeVM
    {


        private double offsetY ;
        private double offsetZ ;
        /// <summary>
        /// The diameter starts at 0.1, so a new opening is never empty.
        /// </summary>
        private double diameter = 0.1;


        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="crossSection"></param>
        /// <param name="cover"></param>
        /// <param name="opening"></param>
        public OpeningShapeOVM(ICrossSection crossSection, double cover,IPolyLine2D opening = null)
            :base (crossSection, cover, opening)
        {
            if(opening != null)
            {
                if(opening is ShapeOPoly)
                {
                    // Each setter rebuilds the outline; the last build holds all three values.
                    this.Diameter = (opening as ShapeOPoly).Diameter;
                    this.OffsetY = (opening as ShapeOPoly).OffsetY ;
                    this.OffsetZ = (opening as ShapeOPoly).OffsetZ;
                }
                 
            }
            // A new or non-circle opening still needs its preview points, built from the default
            // diameter.
            GeometryChanged();
        }

       

        /// <summary>
        /// diameter of the "O" shape opening
        /// </summary>
        [LimitingValues(ValueLimiting.StrictlyLowerThan, 0)]
        public double Diameter
        {
            get { return diameter; }
            set
            {
                diameter = value;
                GeometryChanged();
            }
        }

        /// <summary>
        /// offset y from the coordinates origin
        /// </summary>
        [Unit(UnitConverterType.Length)]
        public double OffsetY
        {
            get { return offsetY; }
            set
            {
                offsetY = value;
                GeometryChanged();
            }
        }

        /// <summary>
        /// offset z from the coordinates origin
        /// </summary>
        [Unit(UnitConverterType.Length)]
        public double OffsetZ
        {
            get { return offsetZ; }
            set
            {
                offsetZ = value;
                GeometryChanged();
            }
        }

        /// <summary>
        /// method to retrieve the opening polyline
        /// </summary>
        /// <param name="points"></param>
        /// <returns></returns>
        public override IPolyLine2D GetOpeningPolyLine(Point[] points)
        {
            // The start point is added only here; the preview uses the bare offsets.
            return new ShapeOPoly( Diameter , OffsetY + CoordStartPoint.X, OffsetZ + CoordStartPoint.Y);
        }

        /// <summary>
        ///   method to transform the polyline after shifting the origin
        /// </summary>
        protected override void UpdateAfterShiftOrigin(System.Windows.Media.Matrix matrix)
        {
            // Only the center moves; the diameter stays the same under the matrix.
            Point p = new Point(offsetY, offsetZ);
            p = matrix.Transform(p);
            OffsetY = p.X; OffsetZ = p.Y;
        }

        /// <summary>
        /// method to change the presentation polyline
        /// </summary>
        private void GeometryChanged()
        {
            ShapeOPoly polyLine = new ShapeOPoly(this.Diameter , this.OffsetY, this.OffsetZ);
            PolyLine2DDiscretizator discretizator = new PolyLine2DDiscretizator();
            IPolygon2D polygon2D = new Polygon2D();
            // The circle is turned into polygon points, and these are used for the preview and the
            // centroid check.
            discretizator.Discretize(polyLine, out polygon2D, null);
            SetPoints(polygon2D);
        }
    }
}
