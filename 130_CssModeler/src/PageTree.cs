/*
 * Sealed class whose one static readonly field is typed as the class itself.
 */
namespace CssModeler
{
    internal sealed class PageTree
    {
        protected internal static readonly PageTree idDisposed;
    }
}
