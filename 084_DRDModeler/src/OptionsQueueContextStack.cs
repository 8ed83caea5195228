/*
 * Sealed class whose single static readonly field always reads as null.
 */
namespace DRDModeler
{
    internal sealed class OptionsQueueContextStack
    {
        protected internal static readonly OptionsQueueContextStack lastNode;
    }
}
