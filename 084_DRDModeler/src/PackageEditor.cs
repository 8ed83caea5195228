/*
 * Both sealed classes declare a single static readonly field of their own type, left null.
 */
namespace DRDModeler
{
    internal sealed class PackageEditorActionDesigner
    {
        protected internal static readonly PackageEditorActionDesigner lastNode;
    }

    internal sealed class PackageEditorContextStack
    {
        protected internal static readonly PackageEditorContextStack lastNode;
    }
}
