using SyneLin;

namespace PrideZa.SMemberStore.States
{
	/// <summary>
	/// The project that a project action opens, creates or assigns, with the session of the common
	/// information model it came from, if it came from one (020's ProjectReducer and AppStateReducer).
	/// </summary>
	public sealed class ProjectReferenceInfo
	{
		public ProjectReferenceInfo(IIdeaProject project, string cimSessionId)
		{
			Project = project;
			CimSessionId = cimSessionId;
		}

		public IIdeaProject Project { get; }

		public string CimSessionId { get; }
	}
}
