// Stand-in for Prism's IModuleCatalog (Prism is not served here): the modules, in the order that
// they were added.
using System.Collections.Generic;

namespace Prism.Modularity
{
    public interface IModuleCatalog
    {
        IEnumerable<ModuleInfo> Modules { get; }

        IModuleCatalog AddModule(ModuleInfo moduleInfo);
    }
}
