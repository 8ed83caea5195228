using System.Windows;

namespace Holders
{
    /// <summary>Holder of the slab modeler's App: the modeler's application data (134's
    /// ShearAppDataInitializer: the shared data, the material library's storage and manager, the
    /// project type), started for the program once its main window is set.</summary>
    internal static class InstanceHolder56
    {
        internal static void Invoke(Application app)
        {
            SlabModeler.ShearAppDataInitializer.Run(app);
        }
    }
}
