/*
 * Sealed class; its one static readonly field is never initialized.
 */
namespace DRDModeler
{
    internal sealed class OutlineStackContextStack
    {
        protected internal static readonly OutlineStackContextStack lastNode;
    }
}
