/*
 * Registers modules and per-type plugin factories, creates plugins for a project, releases them
 * singly or all at once, and saves temporary data with a completion callback.
 */
using System;
using System.Collections.Generic;
using SyneLin.WsBase;

namespace SyneLin.Common.PlugIn
{
    public interface IWsPluginManager
    {
        IEnumerable<IPlugIn> Plugins { get; }

        IEnumerable<IPluginModule> PluginModules { get; }

        void CreatePlugins(IProjectInfo projectInfo);

        void ReleasePlugin(IPlugIn plugin);
        void ReleasePlugins();

        void RegisterModule(IPluginModule module);

        void Add(Type type, Func<Type, IPlugIn> pluginProvider);

        void SaveTempData(Action calback);

        void RefreshVisibilityPlugins();
    }
}
