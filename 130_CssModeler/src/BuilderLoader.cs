/*
 * Sealed class whose one static readonly field is typed as the class itself.
 */
namespace CssModeler
{
    internal sealed class BuilderLoader
    {
        protected internal static readonly BuilderLoader idDisposed;
    }
}
