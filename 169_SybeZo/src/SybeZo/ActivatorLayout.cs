/*
 * Sealed class with a single protected internal static read-only Instance field of its own type.
 */
namespace SybeZo
{
    internal sealed class ActivatorLayout
    {
        protected internal static readonly ActivatorLayout Instance;
    }
}
