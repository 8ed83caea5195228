/*
 * Sealed class whose one static readonly field is typed as the class itself.
 */
namespace CssModeler
{
    internal sealed class Store
    {
        protected internal static readonly Store idDisposed;
    }
}
