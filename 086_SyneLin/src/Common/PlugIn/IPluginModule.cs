/*
 * A module that creates a project's plugins through a plugin manager.
 */
using SyneLin.WsBase;

namespace SyneLin.Common.PlugIn
{
    public interface IPluginModule
    {
        void CreatePluginsForProject(IProjectInfo projectInfo, IWsPluginManager pluginManager);
    }
}
