/*
 * Keeps the list of modules in the order they were added and routes project items to the module
 * that handles their type. InitProjectItem passes the item on as dynamic, so the DoInit overload
 * is chosen at run time from the item's actual type. Connection points go to the module named
 * "Connections", substructures go to "SubStructures", and model items or other objects return
 * null. InitService resets by closing every module.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using GALVENO.StructModel.Structure;
using SyneLin;
using PrideZa.Diagnostics;

namespace PrideZa.AppAutomation
{
	/// <summary>
	/// ModuleService
	/// It is responsible for communication of the plugin with modules for different *.exe applications.
	/// </summary>
	public class ModuleService : IModuleService
	{
		/// <summary>
		/// Modules are never removed, and duplicates are allowed.
		/// </summary>
		private readonly List<IModule> modules;

		private readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("prideza.appautomation.moduleservice");
        public ModuleService()
		{
			modules = new List<IModule>();
		}

		public IEnumerable<IModule> Modules => modules;

		public void CloseAllModules()
		{
			// Each module's Close result is ignored.
			foreach (IModule module in modules)
			{
				module.Close();
			}
		}

		public void AddModule(IModule module)
		{
			modules.Add(module);
		}

		public IModule GetModule(string moduleName)
		{
			// Names are compared case-insensitively with the invariant culture, so "substructures"
			// finds "SubStructures". With duplicates, the first one added wins.
			IModule module = Modules.FirstOrDefault(m => m.Name.Equals(moduleName, StringComparison.InvariantCultureIgnoreCase));

			// A missing module is only logged at debug level, and null is returned to the caller.
			if (module == null)
			{
				ideaLogger.LogDebug($"Missing module {moduleName}");
			}

			return module;
		}

        public void InitService(IIdeaProject project)
		{
			// The project argument is not used. Initialising only closes all modules.
			CloseAllModules();
		}

		public object InitProjectItem(IIdeaProject project, object item, bool forceRefresh)
		{
			// Casting to dynamic defers overload resolution of DoInit to run time, based on the
			// object's real type rather than the static type object.
			dynamic dynamicItem = item;
			return InitMethodDispatcher(project, dynamicItem, forceRefresh);
		}

		private object InitMethodDispatcher(IIdeaProject project, dynamic dynamicItem, bool forceRefresh)
		{
			return DoInit(project, dynamicItem, forceRefresh);
		}

		private object DoInit(IIdeaProject project, IConnectionPoint connectionPoint, bool forceRefresh)
		{
			// If no module with this name exists, or it is not an ICheckModule<IConnectionPoint>,
			// "as" yields null and this call throws NullReferenceException.
			return (GetModule("Connections") as ICheckModule<IConnectionPoint>).InitItem(project, connectionPoint, forceRefresh);
		}

		private object DoInit(IIdeaProject project, ISubStructure subStructure, bool forceRefresh)
		{
			// The same applies here: a missing module, or one that isn't an
			// ICheckModule<ISubStructure>, makes this throw NullReferenceException.
			return (GetModule("SubStructures") as ICheckModule<ISubStructure>).InitItem(project, subStructure, forceRefresh);
		}

		private object DoInit(IIdeaProject project, IModelItem item, bool forceRefresh)
		{
			return null;
		}

		/// <summary>
		/// Catch-all overload for types matched by no other DoInit, which makes them return null
		/// instead of raising a run-time binding error.
		/// </summary>
		private object DoInit(IIdeaProject project, object obj, bool forceRefresh)
		{
			return null;
		}
	}
}
