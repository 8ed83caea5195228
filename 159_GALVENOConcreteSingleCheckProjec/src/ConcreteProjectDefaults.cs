using CI.ProjectData;
using GALVENO.Services.Concrete;

namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>
	/// The data a new single-check project starts from.
	/// </summary>
	public class ConcreteProjectDefaults : IConcreteProjectDefaults
	{
		public ConcreteProjectDefaults(IProjectData projectData, IProjectDataConcrete projectDataConcrete, SyneLin.MPRL.IMprlManager mprlManager)
		{
			this.ProjectData = projectData;
			this.ProjectDataConcrete = projectDataConcrete;
			this.MprlManager = mprlManager;
		}

		public IProjectData ProjectData { get; }

		public IProjectDataConcrete ProjectDataConcrete { get; }

		public SyneLin.MPRL.IMprlManager MprlManager { get; }
	}
}
