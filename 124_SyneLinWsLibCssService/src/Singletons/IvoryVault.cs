using System.Resources;

namespace Singletons
{
    /// <summary>
    /// Holder of 124's Resources piece (Resources.10): hands out the resource manager that the
    /// piece reads its strings from, the Resources class's own.
    /// </summary>
    internal static class IvoryVault
    {
        internal static ResourceManager GetResourceManager()
        {
            return SyneLin.WsLibCssService.Properties.Resources.ResourceManager;
        }
    }
}
