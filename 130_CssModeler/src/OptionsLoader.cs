/*
 * Sealed class whose one static readonly field is typed as the class itself.
 */
namespace CssModeler
{
    internal sealed class OptionsLoader
    {
        protected internal static readonly OptionsLoader idDisposed;
    }
}
