/*
 * Both sealed classes hold a static readonly lastNode field of their own type, which is always
 * null.
 */
namespace DRDModeler
{
    internal sealed class NodeSerializerActionDesigner
    {
        protected internal static readonly NodeSerializerActionDesigner lastNode;
    }

    internal sealed class NodeSerializerContextStack
    {
        protected internal static readonly NodeSerializerContextStack lastNode;
    }
}
