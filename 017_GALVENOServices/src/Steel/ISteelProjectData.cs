using CI.ProjectData;

namespace GALVENO.Services.Steel
{
	/// <summary>
	/// The steel check's project data: it is project data itself (142's steel data view shows it as
	/// such) and holds the project data whose name 125's project data view edits.
	/// </summary>
	public interface ISteelProjectData : IProjectData
	{
		/// <summary>Gets the project data whose name, author and dates the check's report shows.</summary>
		IProjectData ProjectData { get; }
	}
}
