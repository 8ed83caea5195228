/*
 * Sealed class whose one static readonly field is typed as the class itself.
 */
namespace CssModeler
{
    internal sealed class FileEventArgs
    {
        protected internal static readonly FileEventArgs idDisposed;
    }
}
