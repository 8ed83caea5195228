using System.ServiceModel;

namespace PrideZa.AppAutomation.ProjectData
{
	[ServiceContract]
	public interface IProjectDataService
	{
		[OperationContract]
		byte[] GetData(ProjectData projectData);
	}

	/// <summary>
	/// Kinds of project data a client can ask for; for now only the structural model.
	/// </summary>
	public enum ProjectData
	{
		StructuralModel
	}
}
