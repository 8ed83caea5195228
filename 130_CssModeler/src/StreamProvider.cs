/*
 * Sealed class whose one static readonly field is typed as the class itself.
 */
namespace CssModeler
{
    internal sealed class StreamProvider
    {
        protected internal static readonly StreamProvider idDisposed;
    }
}
