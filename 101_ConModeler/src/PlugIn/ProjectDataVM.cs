using SyneLin.WsBase;
using Unity;

namespace ConModeler.PlugIn
{
	/// <summary>
	/// View model of the project data; the editor reads and changes the project through its
	/// wrapper.
	/// </summary>
	public class ProjectDataVM : DiViewModel<ProjectDataWr>
	{
		[InjectionConstructor]
		public ProjectDataVM(IUnityContainer container) : base(container)
		{
		}
	}
}
