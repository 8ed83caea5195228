/*
 * Sealed class whose one static readonly field is typed as the class itself.
 */
namespace CssModeler
{
    internal sealed class StreamHelper
    {
        protected internal static readonly StreamHelper idDisposed;
    }
}
