/*
 * Single-bit flags stored in a uint that can be combined with bitwise OR.
 */
#nullable restore
using System;

namespace Core
{
    [Flags]
    internal enum Capability : uint
    {
        Option01 = 1U,
        Option02 = 2U,
        Option03 = 4U,
        /// <summary>
        /// The value 8 has no member here.
        /// </summary>
        Option04 = 16U,
        Option05 = 32U,
        Option06 = 64U,
        Option07 = 128U,
        Option08 = 256U,
        Option09 = 512U,
        Option10 = 1024U,
        Option11 = 2048U,
        Option12 = 4096U,
        Option13 = 8192U
    }
}
