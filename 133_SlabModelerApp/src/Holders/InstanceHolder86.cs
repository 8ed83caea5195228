using System.Windows;

namespace Holders
{
    /// <summary>Holder of the slab modeler's App: its main window.</summary>
    internal static class InstanceHolder86
    {
        internal static Window Invoke()
        {
            return new SlabModelerApp.MainWindow();
        }
    }
}
