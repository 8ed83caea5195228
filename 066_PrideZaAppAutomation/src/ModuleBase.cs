/*
 * Base for modules: it stores the name and starts every module as Closed, while subclasses update
 * the status and must implement Close.
 */
using SyneLin;

using PrideZa.Diagnostics;

namespace PrideZa.AppAutomation
{
	public abstract class ModuleBase : IModule
	{
		protected ModuleBase(string moduleName)
		{
			Name = moduleName;
			Status = ModuleStatus.Closed;
		}

		public string Name { get; protected set; }

		public virtual ModuleStatus Status { get; protected set; }

		public virtual void Init(IIdeaProject project)
		{
		}

		public abstract int Close();
	}
}
