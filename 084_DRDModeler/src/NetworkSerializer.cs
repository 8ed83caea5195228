/*
 * Two sealed classes with one internal static readonly field each, both keeping the default of
 * null.
 */
namespace DRDModeler
{
    internal sealed class NetworkSerializerActionDesigner
    {
        internal static readonly NetworkSerializerActionDesigner lastNode;
    }

    internal sealed class NetworkSerializerContextStack
    {
        internal static readonly NetworkSerializerContextStack lastNode;
    }
}
