using System;

namespace SyneLin.Connections.Data
{
    [Flags]
    public enum PositionCode
    {
        /// <summary>
        /// Default is zero, so HasFlag(Default) returns true for every value.
        /// </summary>
        Default = 0,
        LeftSide = 0x00000001,
        RightSide = 0x0000002,
        BothSides = LeftSide | RightSide,
        Center = 0x0000004,
        Custom = 0x00000008,

        // Values that files of another version name (AddDimLines, AddDimLines.BoltGridsOpenings, AddDimLines.TongueGeneralPlate, AddDimLines.WidenerRib): appended, so stored numbers keep theirs.
        AxisMinusOffset = 0x10,
        AxisPositiveOffset = 0x20,
        Both = 0x40,
        Outside = 0x80,
        PositionFringe = 0x100,
        PositionIntermediate = 0x200,
        Under = 0x400,

        // Values that files of another version name (ConDataExtend, FinPlateLibCmd, FinPlateLibCmd2, GeneralPlateLibCmd, GussetLibCmd3, LibCmdDefines, OpeningLibCmd, StiffenerLibCmd, TimberConnectingPlateLibCmd, TonguePlateLibCmd2): appended, so stored numbers keep theirs.
        Left = 0x800,
        Right = 0x1000,
        LeftRight = 0x2000,
        One = 0x4000,
        Two = 0x8000,
        Front = 0x10000,
        Rear = 0x20000,
        End = 0x40000,
        FrontEnd = 0x80000,
        RearEnd = 0x100000,
        Both_ConnectedToBoth = 0x200000,
        Centre = 0x400000,
        BetweenLegs = 0x800000,
        x = 0x1000000,
        XY = 0x2000000,
        AtPanels = 0x4000000,

        // Values that files of another version name (CleatLibCmd, ConnectorGridCmd): appended, so stored numbers keep theirs.
        BOTTOM = 0x8000000,
        Behind = 0x10000000,
        BehindAll = 0x20000000,
        CenterC = 0x40000000
    }
}
