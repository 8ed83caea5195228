using System;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Specify beam model type.
    /// The options descirbe which load directions are taken into account during design.
    /// </summary>
    [Flags]
    public enum BeamSegmentModelType
    {
        /// <summary>
        /// Default seting. Load in all axis.
        /// </summary>
        LoadedInXYZ = 0,

        /// <summary>
        /// The flag values overlap: LoadedInX (6) equals LoadedInXY | LoadedInXZ, and Rod (18)
        /// includes LoadedInXZ, so HasFlag tests on these also match the narrower members. This
        /// member uses its own bit, 32.
        /// </summary>
        LoadedInXYZ_NoBending = 32,

        /// <summary>
        /// Only moments in x and y direction are taken into account.
        /// </summary>
        LoadedInXY = 4,

        /// <summary>
        /// Only moments in x and z direction are taken into account.
        /// </summary>
        LoadedInXZ = 2,

        /// <summary>
        /// Only moment in x direction are taken into account.
        /// </summary>
        LoadedInX = 6,

        /// <summary>
        /// Only N and Mx.
        /// </summary>
        Rod = 16 + 2,

        // Values that files of another version name (InternalForcesGridEditor): appended, so stored numbers keep theirs.
        RM_Y = 0x40,
        RM_YFreeTorsion = 0x80,
        RM_YZ = 0x100,
        RM_Z = 0x200
    }
}
