// Stand-in for Prism's ModuleManager (Prism is not served here): creates each module of the
// catalog through the container, in order, calls its RegisterTypes, then its OnInitialized.
using System;
using Prism.Ioc;

namespace Prism.Modularity
{
    public class ModuleManager
    {
        private readonly IModuleCatalog moduleCatalog;
        private readonly IContainerExtension container;

        public ModuleManager(IModuleCatalog moduleCatalog, IContainerExtension container)
        {
            this.moduleCatalog = moduleCatalog;
            this.container = container;
        }

        public void Run()
        {
            foreach (ModuleInfo moduleInfo in moduleCatalog.Modules)
            {
                Type moduleType = Type.GetType(moduleInfo.ModuleType, true);
                var module = (IModule)container.Resolve(moduleType, null);
                module.RegisterTypes(container);
                module.OnInitialized(container);
            }
        }
    }
}
