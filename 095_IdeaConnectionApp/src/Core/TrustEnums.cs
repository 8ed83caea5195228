/*
 * Declares six internal enums, each backed by uint, that hold only fixed numeric constants with no
 * methods or shared state; casts and comparisons work on these numbers.
 */
namespace Core
{
    /// <summary>
    /// Value0 is zero and so is the default of this type; the other members are large constants
    /// that fit only because the base type is unsigned.
    /// </summary>
    internal enum ResultCode : uint
    {
        Value0 = 0u,
        Value1 = 2148204545u,
        Value2 = 2148204546u,
        Value3 = 2148204547u,
        Value4 = 2148204548u,
        Value5 = 2148204800u,
        Value6 = 2148204817u,
        Value7 = 2148098064u,
        Value8 = 2148204801u,
        Value9 = 2148204812u,
        Value10 = 2148204809u,
    }

    /// <summary>
    /// Numbering starts at 1, so default(StepKind), which is zero, matches no named member.
    /// </summary>
    internal enum StepKind : uint
    {
        Value1 = 1u,
        Value2 = 2u,
        Value3 = 3u,
        Value4 = 4u,
        Value5 = 5u,
    }

    internal enum ToggleState : uint
    {
        Value0 = 0u,
        Value1 = 1u,
    }

    /// <summary>
    /// Each member is a distinct single bit, so members combined with bitwise OR never overlap.
    /// </summary>
    [System.Flags]
    internal enum OptionFlags : uint
    {
        Flag0 = 1u,
        Flag1 = 2u,
        Flag2 = 4u,
        Flag3 = 16u,
        Flag4 = 32u,
        Flag5 = 64u,
        Flag6 = 128u,
        Flag7 = 256u,
        Flag8 = 512u,
        Flag9 = 1024u,
        Flag10 = 2048u,
        Flag11 = 4096u,
        Flag12 = 8192u,
    }

    /// <summary>
    /// As with StepKind, zero has no name here.
    /// </summary>
    internal enum PhaseKind : uint
    {
        Value1 = 1u,
        Value2 = 2u,
        Value3 = 3u,
        Value4 = 4u,
    }

    /// <summary>
    /// Unlike PhaseKind, zero is named here, as Value0.
    /// </summary>
    internal enum LevelKind : uint
    {
        Value0 = 0u,
        Value1 = 1u,
        Value2 = 2u,
        Value3 = 3u,
        Value4 = 4u,
    }
}
