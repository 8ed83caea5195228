/*
 * Sealed class with only an internal static readonly field that stays null.
 */
namespace DRDModeler
{
    internal sealed class OutlineEditorContextStack
    {
        internal static readonly OutlineEditorContextStack lastNode;
    }
}
