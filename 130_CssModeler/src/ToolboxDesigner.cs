/*
 * Sealed class whose one static readonly field is typed as the class itself.
 */
namespace CssModeler
{
    internal sealed class ToolboxDesigner
    {
        protected internal static readonly ToolboxDesigner idDisposed;
    }
}
