/*
 * Sealed class whose one static readonly field is typed as the class itself.
 */
namespace CssModeler
{
    internal sealed class MethodTable
    {
        protected internal static readonly MethodTable idDisposed;
    }
}
