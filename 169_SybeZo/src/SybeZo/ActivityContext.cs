/*
 * Sealed class with a single internal static read-only Instance field of its own type.
 */
namespace SybeZo
{
    internal sealed class ActivityContext
    {
        internal static readonly ActivityContext Instance;
    }
}
