/*
 * Sealed class with a single protected internal static read-only Instance field of its own type.
 */
namespace SybeZo
{
    internal sealed class AspectCollection
    {
        protected internal static readonly AspectCollection Instance;
    }
}
