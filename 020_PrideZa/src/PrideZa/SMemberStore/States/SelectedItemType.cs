using System;

namespace PrideZa.SMemberStore.States
{
    /// <summary>
    /// Represents the type of the item selected in the project tree.
    /// </summary>
    /// <remarks>Do not make it bitwise</remarks>
    public enum SelectedItemType
    {
        /// <summary>
        /// Values are sequential, not powers of two, so they must not be combined.
        /// </summary>
        None = 0,
        RealMember = 1,
        TheoreticalMember = 2,
        LoadCase = 3,
        ConnectionPoint = 4,
        MemberOperation = 5,
        MemberOperationGroup = 6,
        Stirrups = 7,
        Rebars = 8,
        ResultSection = 9,
        // Named by 051's DataViewModel and OperationMemberGroupViewModel (another version of the member
        // store's selection).
        Cbfem = 10,
        OperationMemberGroup = 11,
    }

    /// <summary>
    /// Unlike SelectedItemType, values here are bit flags and may be combined.
    /// </summary>
    [Flags]
    public enum SelectedItemTypeType
    {
        None = 0,
        /// <summary>
        /// This is the default selection
        /// </summary>
        ConnectionPoint = 1,

        Member = 1 << 1,
        Rcs = 1 << 2,

        Material = 1 << 10,
        CrossSection = 1 << 11,
        BoltAssembly = 1 << 12,
        MemberData = 1 << 13,
        /// <summary>
        /// Local uses bit 4, between the member bits and the bits from 10 up; new values must not
        /// reuse an existing bit.
        /// </summary>
        Local = 1 << 4,
    }
}
