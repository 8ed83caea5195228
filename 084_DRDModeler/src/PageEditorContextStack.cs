/*
 * Sealed class exposing a lone internal static readonly field that is null.
 */
namespace DRDModeler
{
    internal sealed class PageEditorContextStack
    {
        internal static readonly PageEditorContextStack lastNode;
    }
}
