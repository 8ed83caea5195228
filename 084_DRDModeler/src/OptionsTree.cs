namespace DRDModeler
{
    internal sealed class OptionsTreeActionDesigner
    {
        protected internal static readonly OptionsTreeActionDesigner lastNode;
    }

    internal sealed class OptionsTreeContextStack
    {
        internal static readonly OptionsTreeContextStack lastNode;
    }
}
