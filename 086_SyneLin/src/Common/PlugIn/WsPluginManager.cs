using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.WsBase;

namespace SyneLin.Common.PlugIn
{
    /// <summary>
    /// The program's plug-ins of the project: the registered modules add their plug-ins' factories
    /// for the project (CreatePluginsForProject calls Add), and each factory makes its plug-in.
    /// Making them anew releases the former ones.
    /// </summary>
    public class WsPluginManager : IWsPluginManager
    {
        private readonly List<IPluginModule> myModules = new List<IPluginModule>();
        private readonly List<IPlugIn> myPlugins = new List<IPlugIn>();
        private readonly List<KeyValuePair<Type, Func<Type, IPlugIn>>> myProviders = new List<KeyValuePair<Type, Func<Type, IPlugIn>>>();

        public IEnumerable<IPlugIn> Plugins => myPlugins;

        public IEnumerable<IPluginModule> PluginModules => myModules;

        public void CreatePlugins(IProjectInfo projectInfo)
        {
            ReleasePlugins();
            myProviders.Clear();
            foreach (IPluginModule module in myModules)
                module.CreatePluginsForProject(projectInfo, this);
            foreach (var provider in myProviders)
            {
                IPlugIn plugin = provider.Value(provider.Key);
                if (plugin != null)
                    myPlugins.Add(plugin);
            }
        }

        public void ReleasePlugin(IPlugIn plugin)
        {
            if (myPlugins.Remove(plugin))
                (plugin as IDisposable)?.Dispose();
        }

        public void ReleasePlugins()
        {
            foreach (IPlugIn plugin in myPlugins.ToList())
                ReleasePlugin(plugin);
        }

        public void RegisterModule(IPluginModule module)
        {
            myModules.Add(module);
        }

        public void Add(Type type, Func<Type, IPlugIn> pluginProvider)
        {
            myProviders.Add(new KeyValuePair<Type, Func<Type, IPlugIn>>(type, pluginProvider));
        }

        /// <summary>Each plug-in saves its temporary data in turn; the callback runs after the last.</summary>
        public void SaveTempData(Action calback)
        {
            SaveTempData(0, calback);
        }

        private void SaveTempData(int index, Action callback)
        {
            if (index >= myPlugins.Count)
            {
                callback?.Invoke();
                return;
            }
            myPlugins[index].SaveTempData(false, () => SaveTempData(index + 1, callback));
        }

        /// <summary>Each plug-in refreshes what it shows.</summary>
        public void RefreshVisibilityPlugins()
        {
            foreach (IPlugIn plugin in myPlugins)
                plugin.Refresh(null);
        }
    }
}
