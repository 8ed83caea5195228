using CI.DataModel;

namespace CI.ProjectData
{
	/// <summary>
	/// Makes the project data of a model under a design code and keeps it in the model's storage.
	/// </summary>
	public class ProjectDataClassFactory
	{
		private readonly IContainerStorage storage;

		private readonly GALVENO.CountryCode code;

		/// <summary>
		/// Initializes a new instance of the <see cref="ProjectDataClassFactory"/> class.
		/// </summary>
		/// <param name="storage">The storage that keeps the data it makes.</param>
		/// <param name="code">The design code of the project.</param>
		public ProjectDataClassFactory(IContainerStorage storage, GALVENO.CountryCode code)
		{
			this.storage = storage;
			this.code = code;
		}

		/// <summary>Makes project data under the factory's design code and adds it to the storage.</summary>
		/// <returns>The new project data.</returns>
		public IProjectData CreateProjectData()
		{
			IProjectData projectData = new ProjectData { Code = this.code };
			this.storage.GetContainer<IProjectData>().Add(projectData);
			return projectData;
		}

		/// <summary>
		/// Creates the concrete data of the project (its default materials, document setting and
		/// design working life) and adds it to the storage. The suite's one concrete data is that of
		/// EN 1992 (051's and 026's project factories call this beside CreateProjectData).
		/// </summary>
		public GALVENO.Services.Concrete.IProjectDataConcrete CreateProjectDataConcrete()
		{
			var projectDataConcrete = new GALVENO.Services.Concrete.Ec2.ProjectDataConcreteEc2();
			this.storage.GetContainer<GALVENO.Services.Concrete.IProjectDataConcrete>().Add(projectDataConcrete);
			return projectDataConcrete;
		}
	}
}
