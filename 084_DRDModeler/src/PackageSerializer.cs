/*
 * Declares two sealed classes; each has one static readonly field of its own type, and neither
 * field is assigned.
 */
namespace DRDModeler
{
    internal sealed class PackageSerializerActionDesigner
    {
        protected internal static readonly PackageSerializerActionDesigner lastNode;
    }

    internal sealed class PackageSerializerContextStack
    {
        protected internal static readonly PackageSerializerContextStack lastNode;
    }
}
