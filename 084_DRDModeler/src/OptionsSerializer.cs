/*
 * Two sealed classes; each has only a static readonly field of its own type, and neither field is
 * ever assigned.
 */
namespace DRDModeler
{
    internal sealed class OptionsSerializerActionDesigner
    {
        protected internal static readonly OptionsSerializerActionDesigner lastNode;
    }

    internal sealed class OptionsSerializerContextStack
    {
        protected internal static readonly OptionsSerializerContextStack lastNode;
    }
}
