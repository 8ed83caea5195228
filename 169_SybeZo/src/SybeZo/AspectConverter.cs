/*
 * Sealed class with a single internal static read-only Instance field of its own type.
 */
namespace SybeZo
{
    internal sealed class AspectConverter
    {
        internal static readonly AspectConverter Instance;
    }
}
