/*
 * Declares two sealed classes; each static readonly lastNode field has no initializer and stays
 * null.
 */
namespace DRDModeler
{
    internal sealed class OptionsStreamActionDesigner
    {
        protected internal static readonly OptionsStreamActionDesigner lastNode;
    }

    internal sealed class OptionsStreamContextStack
    {
        protected internal static readonly OptionsStreamContextStack lastNode;
    }
}
