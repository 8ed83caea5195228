/*
 * Contract for a named module with a status, initialised from a project and closed with an integer
 * result.
 */
using SyneLin;

namespace PrideZa.AppAutomation
{
	public interface IModule
	{
		string Name { get; }

		ModuleStatus Status { get; }

        void Init(IIdeaProject project);

		int Close();
	}
}
