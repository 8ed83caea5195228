namespace Holders
{
    /// <summary>Holder of the slab modeler's App: the modeler's bootstrapper.</summary>
    internal static class InstanceHolder87
    {
        internal static SlabModeler.Bootstrapper Invoke()
        {
            return new SlabModeler.Bootstrapper();
        }
    }
}
