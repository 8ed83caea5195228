using System.Windows;

namespace Holders
{
    /// <summary>Holder of the slab modeler's App: the shell its bootstrapper built.</summary>
    internal static class SharedHolder15
    {
        internal static DependencyObject Invoke(SlabModeler.Bootstrapper bootstrapper)
        {
            return bootstrapper.Shell;
        }
    }
}
