/*
 * Sealed class whose one static readonly field is typed as the class itself.
 */
namespace CssModeler
{
    internal sealed class ProcessProvider
    {
        protected internal static readonly ProcessProvider idDisposed;
    }
}
