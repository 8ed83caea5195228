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

        // Values that files of another version name (AddDimLines.TongueGeneralPlate, AddDimLines.WidenerRib): appended, so stored numbers keep theirs.
        BaseRectangular = 0x80,
        DoubleTriangle = 0x100,
        Trapez = 0x200,

        // Values that files of another version name (ConDataExtend, GeneralPlateLibCmd, GussetLibCmd3, LibCmdDefines, OpeningLibCmd, RibLibCmd, StiffenerLibCmd, TimberConnectingPlateLibCmd, TonguePlateLibCmd2, WidenerLibCmd): appended, so stored numbers keep theirs.
        Circular = 0x400,
        Stub = 0x800,
        Notch = 0x1000,
        DogBone = 0x2000,
        DogBoneArc = 0x4000,
        Rectangle = 0x8000,
        Other = 0x10000,
        Ellipse = 0x20000,
        BoltDogBone_H = 0x40000,
        BoltDogBone_H_V = 0x80000,
        HorizontalNotch = 0x100000,
        NGone = 0x200000,
        Trapezoidal = 0x400000,
        Profile = 0x800000,
        Oval = 0x1000000,
        General = 0x2000000,
        FromParameters = 0x4000000,
        BLD_CHANNEL_PARAMETERS = 0x8000000,
        complexRegion2D = 0x10000000
    }
}
