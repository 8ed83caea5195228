using System.Resources;

namespace Singletons
{
    /// <summary>
    /// The start-up program's resources, which the conversion report reads its details' texts from.
    /// </summary>
    internal static class Resources
    {
        internal static ResourceManager ResourceManager
        {
            get { return GALVENO.StartupApp.Properties.Resources.ResourceManager; }
        }
    }
}
