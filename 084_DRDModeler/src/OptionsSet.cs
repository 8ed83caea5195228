/*
 * Two sealed classes, each with one static readonly lastNode field kept at null.
 */
namespace DRDModeler
{
    internal sealed class OptionsSetActionDesigner
    {
        protected internal static readonly OptionsSetActionDesigner lastNode;
    }

    internal sealed class OptionsSetContextStack
    {
        internal static readonly OptionsSetContextStack lastNode;
    }
}
