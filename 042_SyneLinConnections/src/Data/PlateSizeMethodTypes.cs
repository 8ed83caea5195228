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
        ToProfileSym = ToProfileSymmetrical,
        RectangleSym = RectangleSymmetrical,
        Identical = 0x0000010,
    }
}
