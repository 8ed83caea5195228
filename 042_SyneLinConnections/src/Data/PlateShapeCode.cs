using System;

namespace SyneLin.Connections.Data
{
    [Flags]
    public enum PlateShapeCode
    {
        Rectangular = 0b_0000_0001,
        Triangular = 0b_0000_0010,
        Chamfer = 0b_0000_0100,
        Circle = 0b_0000_1000,
        WithFlange = 0b_0001_0000,
        TriangularWithFlange = WithFlange | Triangular,
        /// <summary>
        /// 0x13 overlaps WithFlange, Triangular and Rectangular, so HasFlag(Rectangular) is true
        /// for Polygon.
        /// </summary>
        Polygon = 0b_0001_0011,

        NonRegularRectangle = 0b_0001_0100,
        Trapezoid = 0b_0001_0101,
        CircularSegment = 0b_0001_0110,
        Ngon = 0b_0010_0000,

        OwnerShape = 0b_0100_0000,

        // Values that files of another version name (AddDimLines.7, AddDimLines.8): appended, so stored numbers keep theirs.
        BaseRectangular = 0x80,
        DoubleTriangle = 0x100,
        Trapez = 0x200
    }
}
