/*
 * Sealed class whose one static readonly field is typed as the class itself.
 */
namespace CssModeler
{
    internal sealed class PcitureContext
    {
        protected internal static readonly PcitureContext idDisposed;
    }
}
