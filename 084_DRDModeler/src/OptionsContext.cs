/*
 * Two sealed classes whose only members are static readonly fields that remain null.
 */
namespace DRDModeler
{
    internal sealed class OptionsContextContextStack
    {
        protected internal static readonly OptionsContextContextStack lastNode;
    }

    internal sealed class OptionsContextStack
    {
        internal static readonly OptionsContextStack lastNode;
    }
}
