/*
 * Single sealed class; its static readonly lastNode field is always null.
 */
namespace DRDModeler
{
    internal sealed class NetworkSetContextStack
    {
        protected internal static readonly NetworkSetContextStack lastNode;
    }
}
