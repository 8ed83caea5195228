/*
 * Both sealed classes hold a lone static readonly lastNode field of their own type, which is null.
 */
namespace DRDModeler
{
    internal sealed class OptionsManagerActionDesigner
    {
        internal static readonly OptionsManagerActionDesigner lastNode;
    }

    internal sealed class OptionsManagerContextStack
    {
        protected internal static readonly OptionsManagerContextStack lastNode;
    }
}
