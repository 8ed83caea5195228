/*
 * Sealed class whose one static readonly field is typed as the class itself.
 */
namespace CssModeler
{
    internal sealed class MenuItemResolver
    {
        protected internal static readonly MenuItemResolver idDisposed;
    }
}
