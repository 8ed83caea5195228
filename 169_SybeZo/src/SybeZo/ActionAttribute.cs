/*
 * Sealed class with a single protected internal static read-only Instance field of its own type.
 */
namespace SybeZo
{
    internal sealed class ActionAttribute
    {
        protected internal static readonly ActionAttribute Instance;
    }
}
