/*
 * Ranks 0 to 4 stored as uint; default(Rank) equals Zero.
 */
#nullable restore

namespace Core
{
    internal enum Rank : uint
    {
        Zero = 0U,
        One = 1U,
        Two = 2U,
        Three = 3U,
        Four = 4U
    }
}
