/*
 * Sealed class whose one static readonly field is typed as the class itself.
 */
namespace CssModeler
{
    internal sealed class NodeSite
    {
        protected internal static readonly NodeSite idDisposed;
    }
}
