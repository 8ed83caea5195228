/*
 * Defines thirteen single-bit uint flags that callers combine with bitwise OR and test with
 * bitwise AND.
 */
using System;

namespace App.Actions {
    /// <summary>
    /// No member is zero, so an empty combination formats as "0" rather than a name.
    /// </summary>
    [Flags]
    internal enum FeatureFlags : uint {
        Flag01 = 1u,
        Flag02 = 2u,
        Flag03 = 4u,
        Flag04 = 16u,
        Flag05 = 32u,
        Flag06 = 64u,
        Flag07 = 128u,
        Flag08 = 256u,
        Flag09 = 512u,
        Flag10 = 1024u,
        Flag11 = 2048u,
        Flag12 = 4096u,
        Flag13 = 8192u,
    }
}
