/*
 * Four phases numbered from 1, so default(Phase), which is 0, matches no member.
 */
#nullable restore

namespace Core
{
    internal enum Phase : uint
    {
        First = 1U,
        Second = 2U,
        Third = 3U,
        Fourth = 4U
    }
}
