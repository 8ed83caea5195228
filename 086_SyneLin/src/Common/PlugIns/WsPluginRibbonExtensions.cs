/*
 * Adds the plug-in tab to a ribbon only when a plug-in manager is registered in the container, and
 * returns null otherwise; the tab comes from the container and gets a fixed Uid and Name.
 */
using Fluent;
using Unity;
using Unity.Extension;
using Unity.Strategies;

namespace SyneLin.Common.PlugIns
{
    public static class WsPluginRibbonExtensions
    {
        public static PluginRibbonTab AddPluginContextualTabGroup(this Ribbon src, IUnityContainer container)
        {
            if (!container.IsRegistered<SyneLin.Common.PlugIn.IWsPluginManager>())
                return null;
            var rtPlugin = container.Resolve<PluginRibbonTab>();
            rtPlugin.Uid = "pluginRibbonTab";
            rtPlugin.Name = rtPlugin.Uid;

            src.Tabs.Add(rtPlugin);
            return rtPlugin;
        }
    }
}
