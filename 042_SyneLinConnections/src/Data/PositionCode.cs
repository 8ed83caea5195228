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

        // Values that files of another version name (AddDimLines, AddDimLines.2, AddDimLines.7, AddDimLines.8): appended, so stored numbers keep theirs.
        AxisMinusOffset = 0x10,
        AxisPositiveOffset = 0x20,
        Both = 0x40,
        Outside = 0x80,
        PositionFringe = 0x100,
        PositionIntermediate = 0x200,
        Under = 0x400
    }
}
