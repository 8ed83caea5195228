/*
 * Declares two sealed classes; each carries one static readonly self-typed field that is always
 * null.
 */
namespace DRDModeler
{
    internal sealed class OptionsListActionDesigner
    {
        internal static readonly OptionsListActionDesigner lastNode;
    }

    internal sealed class OptionsListContextStack
    {
        protected internal static readonly OptionsListContextStack lastNode;

    }
}
