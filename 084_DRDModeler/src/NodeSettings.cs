/*
 * Declares two sealed classes; each carries just one static readonly self-typed field, which is
 * never assigned.
 */
namespace DRDModeler
{
    internal sealed class NodeSettingsActionDesigner
    {
        protected internal static readonly NodeSettingsActionDesigner lastNode;
    }

    internal sealed class NodeSettingsContextStack
    {
        protected internal static readonly NodeSettingsContextStack lastNode;
    }
}
