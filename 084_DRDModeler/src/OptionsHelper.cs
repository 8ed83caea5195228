/*
 * Declares two sealed classes, each with a single static readonly self-typed field that stays
 * null.
 */
namespace DRDModeler
{
    internal sealed class OptionsHelperActionDesigner
    {
        protected internal static readonly OptionsHelperActionDesigner lastNode;
    }

    internal sealed class OptionsHelperContextStack
    {
        internal static readonly OptionsHelperContextStack lastNode;
    }
}
