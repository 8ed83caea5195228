/*
 * Both sealed classes hold only one static readonly field of their own type, left null.
 */
namespace DRDModeler
{
    internal sealed class OptionsEventArgsActionDesigner
    {
        internal static readonly OptionsEventArgsActionDesigner lastNode;
    }

    internal sealed class OptionsEventArgsContextStack
    {
        protected internal static readonly OptionsEventArgsContextStack lastNode;
    }
}
