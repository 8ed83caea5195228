namespace Holders
{
    /// <summary>Holder of the slab modeler's App: at its exit, the bootstrapper and what the modeler's
    /// application data held since the start are released.</summary>
    internal static class ExitHolder
    {
        internal static void Invoke(SlabModeler.Bootstrapper bootstrapper)
        {
            bootstrapper.Dispose();
            SlabModeler.ShearAppDataInitializer.Close();
        }
    }
}
