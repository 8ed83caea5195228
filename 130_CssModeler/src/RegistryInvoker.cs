/*
 * Sealed class with one internal static readonly field of its own type.
 */
namespace CssModeler
{
    internal sealed class RegistryInvoker
    {
        internal static readonly RegistryInvoker idDisposed;
    }
}
