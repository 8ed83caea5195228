/*
 * Sealed class whose one static readonly field is typed as the class itself.
 */
namespace CssModeler
{
    internal sealed class ActivatorScope
    {
        protected internal static readonly ActivatorScope idDisposed;
    }
}
