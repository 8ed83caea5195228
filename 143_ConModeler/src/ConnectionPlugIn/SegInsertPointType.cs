using System;

namespace ConModeler.ConnectionPlugIn
{
    [Flags]
    public enum SegInsertPointType
    {
        /// <summary>
        /// Bits 0-1 hold the position; Start is 0, so test it with (value &amp; PositionMask) ==
        /// Start, not with HasFlag.
        /// </summary>
        Start = 0,
        Center = 1,
        End = 2,
        /// <summary>
        /// Masks out the position part so it can be compared apart from the load flags above it.
        /// </summary>
        PositionMask = 3,
        LoadedInXY = 16,
        LoadedInXZ = 8,
        /// <summary>
        /// LoadedInX is the union of LoadedInXY (16) and LoadedInXZ (8), so it sets both bits.
        /// </summary>
        LoadedInX = 24,
        /// <summary>
        /// Rod is 96, which sets bits 5 and 6 and overlaps neither the position bits nor the load
        /// bits.
        /// </summary>
        Rod = 96,
        // A value that 101's first-commit ConnectionEditorWr names: appended, on a bit of its own.
        CenterOfCrossSection = 128
    }
}
