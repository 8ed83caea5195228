// Stand-in for Prism's module catalog extensions (Prism is not served here).
using System;

namespace Prism.Modularity
{
    public static class ModuleCatalogExtensions
    {
        public static IModuleCatalog AddModule(this IModuleCatalog catalog, Type moduleType, params string[] dependsOn)
        {
            return catalog.AddModule(new ModuleInfo(moduleType));
        }
    }
}
