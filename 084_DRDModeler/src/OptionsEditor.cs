/*
 * Two sealed classes; each static readonly lastNode field lacks an initializer and therefore holds
 * null.
 */
namespace DRDModeler
{
    internal sealed class OptionsEditorActionDesigner
    {
        protected internal static readonly OptionsEditorActionDesigner lastNode;
    }

    internal sealed class OptionsEditorContextStack
    {
        internal static readonly OptionsEditorContextStack lastNode;
    }
}
