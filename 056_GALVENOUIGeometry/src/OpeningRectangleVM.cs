using System.Windows;
using CI.Common.UnitConverters;
using CI.DataModel;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.CrossSection;

namespace GALVENO.UI.Geometry
{
    /// <summary>
    /// view model of rectangle opening shape
    /// </summary>
    public class OpeningRectangleVM : OpeningGeneralShapeVM
    {

        /// <summary>
        /// Offsets are read from the chosen origin, either the centroid or a section vertex.
        /// </summary>
        private double offsetY;
        private double offsetZ;
        /// <summary>
        /// Width and height start at 0.1 in length units, so a new opening is never empty.
        /// </summary>
        private double width = 0.1;
        private double height = 0.1;


        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="crossSection"></param>
        /// <param name="cover"></param>
        /// <param name="opening"></param>
        public OpeningRectangleVM(ICrossSection crossSection,  double cover, IPolyLine2D opening = null)
            :base(crossSection, cover, opening)
        {
            if(opening != null )
            {
                if(opening  is RectanglePoly)
                {
                    // Each setter rebuilds the outline, so a loaded rectangle rebuilds it four
                    // times; the last build holds all four values.
                    Width = (opening as RectanglePoly).Width ;
                    Height = (opening as RectanglePoly).Height;
                    OffsetY = (opening as RectanglePoly).OffsetY;
                    OffsetZ = (opening as RectanglePoly).OffsetZ;

                }
            }
            // A new or non-rectangle opening still needs its preview points, built from the
            // defaults.
            GeometryChanged();
        }

        /// <summary>
        /// width of the rectangle opening
        /// </summary>
        [Unit(UnitConverterType.Length)]
        [LimitingValues(ValueLimiting.StrictlyLowerThan, 0)]
        public double Width
        {
            get { return width; }
            set
            {
                width = value;
                GeometryChanged();
            }
        }

        /// <summary>
        /// height of the rectangle opening
        /// </summary>
        [Unit(UnitConverterType.Length)]
        [LimitingValues(ValueLimiting.StrictlyLowerThan, 0)]
        public double Height
        {
            get { return height; }
            set
            {
                height = value;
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
            // The start point is added only here; the preview outline uses the bare offsets.
            // Example: offset Y 0.2 with start X 0.5 gives a rectangle at 0.5 + 0.2 = 0.7.
            return new RectanglePoly(Width, Height, OffsetY + CoordStartPoint.X , OffsetZ + CoordStartPoint.Y);
        }

        /// <summary>
        ///   method to transform the polyline after shifting the origin
        /// </summary>
        protected override void UpdateAfterShiftOrigin(System.Windows.Media.Matrix matrix)
        {
            // Only the reference point moves; width and height stay the same under the matrix.
            Point p = new Point(offsetY, offsetZ);
            p = matrix.Transform(p);
            // Each setter rebuilds the preview outline, so the outline is built twice here.
            OffsetY = p.X; OffsetZ = p.Y;
        }

        /// <summary>
        /// method to change the presentation polyline
        /// </summary>
        private void GeometryChanged()
        {
            RectanglePoly polyLine = new RectanglePoly(this.Width, this.Height, this.OffsetY, this.OffsetZ);
            PolyLine2DDiscretizator discretizator = new PolyLine2DDiscretizator();
            IPolygon2D polygon2D = new Polygon2D();
            // The curve is turned into polygon points, and these are used for the preview and the
            // centroid check.
            discretizator.Discretize(polyLine, out polygon2D, null);
            SetPoints(polygon2D );           
        }
    }
}
