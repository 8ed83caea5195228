/*
 * Sealed class whose one static readonly field is typed as the class itself.
 */
namespace CssModeler
{
    internal sealed class BitmapTree
    {
        protected internal static readonly BitmapTree idDisposed;
    }
}
