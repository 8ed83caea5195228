using System;

namespace SyneLin.Connections.Data
{
    [Flags]
    public enum PlateSizeMethodTypes : uint
    {
        Default = 0x0000000,
        IsSymmetry = 0x0000001,
        ToProfile = 0x0000002,
        Rectangle = 0x0000004,
        Circle = 0x0000008,

        ToProfileSymmetrical = ToProfile | IsSymmetry,
        RectangleSymmetrical = Rectangle | IsSymmetry,

        /// <summary>
        /// Equals ToProfile | Rectangle, so HasFlag on either is true for TopOfSteel.
        /// </summary>
        TopOfSteel = 0x00000006,

        // Values that files of another version name (BasePlateLibCmd, ConDataExtend, ConnectorsSubLibCmd, ConnectorsSubLibCmd3, EndPlateDataSubLib, EndPlateLibCmd, EndPlateOnFlangesLibCmd, FinPlateLibCmd, FinPlateLibCmd2, GussetLibCmd3, LibCmdDefines, Plate2PlateLibCmd, SpliceLibCmd, StubLibCmd, TimberConnectingPlateLibCmd, TimberGussetPlateLibCmd, TonguePlateLibCmd2): appended, so stored numbers keep theirs.
        // A uint has too few bits left for one each: the values that are tested as flags (Identical, Memberandinputsizes, Inputsizes, Anchordistancesinputs, WidthAndHeight, Circular) have a bit of their own, the others distinct numbers above those bits.
        Identical = 0x10,
        Memberandinputsizes = 0x20,
        Inputsizes = 0x40,
        Anchordistancesinputs = 0x80,
        WidthAndHeight = 0x100,
        Circular = 0x200,
        ToProfileSym = 0x400,
        RectangleSym = 0x800,
        ColumnSize = 0xC00,
        FromProfile = 0x1000,
        FromProfileFlange = 0x1400,
        FromProfileWeb = 0x1800,
        FromDefinedPoints = 0x1C00,
        FromDefinedPointsMirroring = 0x2000,
        FromDefinedPointsCircular = 0x2400,
        XInXOut = 0x2800,
        ZInYOut = 0x2C00,
        LengthAndWidth = 0x3000,
        RadiusAndWidth = 0x3400,
        RadiusAndAngle = 0x3800,
        LengthRadiusAndWidth = 0x3C00,
        EditorTwoColumnLayout = 0x4000,
        ByLengthAndWidth = 0x4400,
        Girt = 0x4800,
        AllFromPlates = 0x4C00,
        ConnectedPlateMethod3 = 0x5000,
        Top = 0x5400,
        BeamWidthAndHeight = 0x5800,
        None = 0x5C00,
        InitSizeByCrossSection = 0x6000,
        HSS_TG_BS_Pl1 = 0x6400,
        ProfileFlangeSides = 0x6800,
        CSS_Unbraced_Flange = 0x6C00,
        CSS_Braced_Flange = 0x7000,
        Extended = 0x7400,
        Custom = 0x7800,
        MaxSize = 0x7C00,
        Bolts = 0x8000,
        ByOverhangs = 0x8400,
        ByEnd = 0x8800,
        InsertedWidth = 0x8C00,
        MethodTypeDefault = 0x9000,
        _NumberAndSpacing = 0x9400,
        _Size = 0x9800,

        // Values that files of another version name (CleatLibCmd, ConnectorGridCmd): appended, so stored numbers keep theirs.
        FromConnectedMember = 0x9C00,
        RowsByNumber_ColsBySpace = 0xA000,
        RowsBySpace_ColsByNumber = 0xA400
    }
}
