// Stand-in for Prism's ModuleCatalog (Prism is not served here): holds the modules that it is
// given, in order.
using System;
using System.Collections.Generic;

namespace Prism.Modularity
{
    public class ModuleCatalog : IModuleCatalog
    {
        private readonly List<ModuleInfo> modules = new List<ModuleInfo>();

        public IEnumerable<ModuleInfo> Modules => modules.AsReadOnly();

        public virtual ModuleCatalog AddModule(ModuleInfo moduleInfo)
        {
            modules.Add(moduleInfo ?? throw new ArgumentNullException(nameof(moduleInfo)));
            return this;
        }

        public ModuleCatalog AddModule(Type moduleType, params string[] dependsOn)
        {
            return AddModule(new ModuleInfo(moduleType));
        }

        public ModuleCatalog AddModule<T>() where T : IModule
        {
            return AddModule(typeof(T));
        }

        IModuleCatalog IModuleCatalog.AddModule(ModuleInfo moduleInfo)
        {
            return AddModule(moduleInfo);
        }
    }
}
