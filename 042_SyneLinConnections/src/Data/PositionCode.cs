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
        Left = LeftSide,
        Right = RightSide,
        LeftRight = BothSides,
        Front = LeftSide,
        Rear = RightSide,
        One = LeftSide,
        Two = RightSide,
        End = 0x00000010,
        FrontEnd = Front | End,
        RearEnd = Rear | End,
    }
}
