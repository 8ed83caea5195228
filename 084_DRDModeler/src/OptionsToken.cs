/*
 * Both sealed classes expose a single static readonly self-typed field that nothing assigns.
 */
namespace DRDModeler
{
    internal sealed class OptionsTokenActionDesigner
    {
        protected internal static readonly OptionsTokenActionDesigner lastNode;
    }

    internal sealed class OptionsTokenContextStack
    {
        protected internal static readonly OptionsTokenContextStack lastNode;
    }
}
