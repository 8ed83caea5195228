/*
 * Two sealed classes without instance members; each static readonly lastNode field stays null once
 * the type is loaded.
 */
namespace DRDModeler
{
    internal sealed class NetworkStreamActionDesigner
    {
        protected internal static readonly NetworkStreamActionDesigner lastNode;
    }

    internal sealed class NetworkStreamContextStack
    {
        internal static readonly NetworkStreamContextStack lastNode;
    }
}
