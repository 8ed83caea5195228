using CI.Common;
using PrideZa;

namespace App.Actions
{
	/// <summary>
	/// The file of the check results of the substructure, in its working folder.
	/// </summary>
	internal static class InstanceHolder084
	{
		internal static string Call(ProjectLocationInfo projectLocation, int subStructureId) => DefaultFileNames.GetCheckResultsPath(ProjectsDirectoryStructureHelper.GetSubstructureWorkingDir(projectLocation, subStructureId));
	}
}
