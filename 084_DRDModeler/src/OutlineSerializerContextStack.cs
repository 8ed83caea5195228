/*
 * Sealed class holding a single internal static readonly field that stays null.
 */
namespace DRDModeler
{
    internal sealed class OutlineSerializerContextStack
    {
        internal static readonly OutlineSerializerContextStack lastNode;
    }
}
