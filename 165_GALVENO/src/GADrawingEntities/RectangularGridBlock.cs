using System.Collections.Generic;
using System.Linq;

namespace GALVENO.GADrawingEntities
{
    /// <summary>
    /// A rectangular grid: straight lines along X and along Y, turned by RotationAngle about Origin.
    /// </summary>
    public class RectangularGridBlock : GridBlock
    {
        public RectangularGridBlock()
        {
            Name = "RectangularGrid";
        }

        public RectangularGridBlock(RectangularGridBlock rectangularGridBlock)
            : base(rectangularGridBlock)
        {
            RotationAngle = rectangularGridBlock.RotationAngle;
        }

        public double RotationAngle { get; set; }

        public override LineGridType LineGridType => LineGridType.Rectangular;

        /// <summary>
        /// The whole length the spacings take, e.g. 3.5, 3.5 give 7.0; none give 0.
        /// </summary>
        public static double TotalLinegridSpacing(IList<double> spacingCollection)
        {
            return spacingCollection == null ? 0.0 : spacingCollection.Sum();
        }

        public override IList<CI.Geometry3D.ISegment3D> GetSegmentsAlongX()
        {
            return GridLinesAlongX.SelectMany(l => l.GridGeometry.Segments).ToList();
        }

        public override IList<CI.Geometry3D.ISegment3D> GetSegmentsAlongY()
        {
            return GridLinesAlongY.SelectMany(l => l.GridGeometry.Segments).ToList();
        }

        public override IList<CI.Geometry3D.ISegment3D> GetSegments()
        {
            return GetSegmentsAlongX().Concat(GetSegmentsAlongY()).ToList();
        }

        public override object GetShallowCopy()
        {
            return new RectangularGridBlock(this);
        }
    }
}
