/*
 * Sealed class whose one static readonly field is typed as the class itself.
 */
namespace CssModeler
{
    internal sealed class OutlineList
    {
        protected internal static readonly OutlineList idDisposed;
    }
}
