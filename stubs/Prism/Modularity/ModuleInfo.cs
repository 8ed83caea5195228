// Stand-in for Prism's ModuleInfo (Prism is not served here): a module's name and its
// assembly-qualified type name.
using System;

namespace Prism.Modularity
{
    public class ModuleInfo
    {
        public ModuleInfo(string name, string type)
        {
            ModuleName = name;
            ModuleType = type;
        }

        public ModuleInfo(Type moduleType)
            : this(moduleType.Name, moduleType.AssemblyQualifiedName)
        {
        }

        public string ModuleName { get; }

        public string ModuleType { get; }
    }
}
