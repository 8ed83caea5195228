/*
 * Sealed class whose one static readonly field is typed as the class itself.
 */
namespace CssModeler
{
    internal sealed class MenuItemInvoker
    {
        protected internal static readonly MenuItemInvoker idDisposed;
    }
}
