/*
 * Settable implementation of IModuleStartParam. The parameterless constructor leaves the project,
 * item and argument at their defaults for later assignment.
 */
using SyneLin;

namespace PrideZa.AppAutomation
{
	public class ModuleStartParam<T> : IModuleStartParam<T>
	{
		public ModuleStartParam()
		{
		}

		public ModuleStartParam(IIdeaProject project, T item, dynamic argument)
		{
			Project = project;
			Item = item;
			Argument = argument;
		}

		public IIdeaProject Project { get; set; }

		public T Item { get; set; }

		public dynamic Argument { get; set; }
	}
}
