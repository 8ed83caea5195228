/*
 * Two sealed classes with no instance state; each static readonly lastNode field has no
 * initializer and stays null.
 */
namespace DRDModeler
{
    internal sealed class NetworkConverterActionDesigner
    {
        protected internal static readonly NetworkConverterActionDesigner lastNode;
    }

    internal sealed class NetworkConverterContextStack
    {
        protected internal static readonly NetworkConverterContextStack lastNode;
    }
}
