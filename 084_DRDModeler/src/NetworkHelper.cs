/*
 * Declares two stateless sealed classes whose lone static readonly lastNode field keeps its
 * default of null.
 */
namespace DRDModeler
{
    internal sealed class NetworkHelperActionDesigner
    {
        protected internal static readonly NetworkHelperActionDesigner lastNode;
    }

    internal sealed class NetworkHelperContextStack
    {
        protected internal static readonly NetworkHelperContextStack lastNode;
    }
}
