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
        Identical = 0x10,
        Memberandinputsizes = 0x20,
        Anchordistancesinputs = 0x40,
        WidthAndHeight = 0x80,
        Circular = 0x100,
        ToProfileSym = 0x200,
        RectangleSym = 0x400,
        Inputsizes = 0x600,
        ColumnSize = 0x800,
        FromProfile = 0xA00,
        FromProfileFlange = 0xC00,
        FromProfileWeb = 0xE00,
        FromDefinedPoints = 0x1000,
        FromDefinedPointsMirroring = 0x1200,
        FromDefinedPointsCircular = 0x1400,
        XInXOut = 0x1600,
        ZInYOut = 0x1800,
        LengthAndWidth = 0x1A00,
        RadiusAndWidth = 0x1C00,
        RadiusAndAngle = 0x1E00,
        LengthRadiusAndWidth = 0x2000,
        EditorTwoColumnLayout = 0x2200,
        ByLengthAndWidth = 0x2400,
        Girt = 0x2600,
        AllFromPlates = 0x2800,
        ConnectedPlateMethod3 = 0x2A00,
        Top = 0x2C00,
        BeamWidthAndHeight = 0x2E00,
        None = 0x3000,
        InitSizeByCrossSection = 0x3200,
        HSS_TG_BS_Pl1 = 0x3400,
        ProfileFlangeSides = 0x3600,
        CSS_Unbraced_Flange = 0x3800,
        CSS_Braced_Flange = 0x3A00,
        Extended = 0x3C00,
        Custom = 0x3E00,
        MaxSize = 0x4000,
        Bolts = 0x4200,
        ByOverhangs = 0x4400,
        ByEnd = 0x4600,
        InsertedWidth = 0x4800,
        MethodTypeDefault = 0x4A00,
        _NumberAndSpacing = 0x4C00,
        _Size = 0x4E00
    }
}
