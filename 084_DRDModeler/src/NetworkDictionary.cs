/*
 * Two sealed classes carry only a static readonly self-typed field that nothing assigns, so
 * callers always read null.
 */
namespace DRDModeler
{
    internal sealed class NetworkDictionaryActionDesigner
    {
        protected internal static readonly NetworkDictionaryActionDesigner lastNode;
    }

    internal sealed class NetworkDictionaryContextStack
    {
        protected internal static readonly NetworkDictionaryContextStack lastNode;
    }
}
