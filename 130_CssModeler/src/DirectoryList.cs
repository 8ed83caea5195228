/*
 * Sealed class whose one static readonly field is typed as the class itself.
 */
namespace CssModeler
{
    internal sealed class DirectoryList
    {
        protected internal static readonly DirectoryList idDisposed;
    }
}
