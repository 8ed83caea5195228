/*
 * Two sealed classes whose single static readonly lastNode fields have no initializer and stay
 * null.
 */
namespace DRDModeler
{
    internal sealed class OptionsLayoutActionDesigner
    {
        internal static readonly OptionsLayoutActionDesigner lastNode;
    }

    internal sealed class OptionsLayoutContextStack
    {
        protected internal static readonly OptionsLayoutContextStack lastNode;
    }
}
