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
	/// Kinds of project data a client can ask for: the structural model, and the project model that
	/// 051's member module asks for (the service answers each with the structural model's storage).
	/// </summary>
	public enum ProjectData
	{
		StructuralModel,
		ProjectModel
	}
}
