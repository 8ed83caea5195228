/*
 * Contract for a registry of modules: adding them, finding one by name, closing all, and routing a
 * project item to the module that initialises it.
 */
using System.Collections.Generic;
using SyneLin;

namespace PrideZa.AppAutomation
{
	public interface IModuleService
	{
		void InitService(IIdeaProject project);

		void CloseAllModules();

		IEnumerable<IModule> Modules { get; }

		IModule GetModule(string moduleName);

		void AddModule(IModule module);

		object InitProjectItem(IIdeaProject project, object item, bool force);
	}
}
