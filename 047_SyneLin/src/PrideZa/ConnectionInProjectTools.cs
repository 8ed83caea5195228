/*
 * Returns a connection's working directory, derived from the project location and connection
 * point. An existing directory is returned as is when reuse is allowed. Otherwise it is wiped and
 * recreated, or created, and the connection's project archive from the structural model working
 * directory is extracted into it.
 */
using GALVENO.ArchiveTools;
using GALVENO.StructModel.Structure;
using SyneLin;
using System.IO;

namespace PrideZa
{
	public static class ConnectionInProjectTools
	{
		public static string GetConnectionTempData(IIdeaProject project, IConnectionPoint connectionPoint, bool useExistingTempData)
		{
			string connectionWorkingDir = ProjectsDirectoryStructureHelper.GetConnectionWorkingDir(project.ProjectLocation, connectionPoint);
			if (Directory.Exists(connectionWorkingDir))
			{
				if (useExistingTempData)
				{
					return connectionWorkingDir;
				}
				Directory.Delete(connectionWorkingDir, recursive: true);
				Directory.CreateDirectory(connectionWorkingDir);
			}
			else
			{
				Directory.CreateDirectory(connectionWorkingDir);
			}
			string connectionProjectAbsolutePath = ProjectsDirectoryStructureHelper.GetConnectionProjectAbsolutePath(project.ServiceInputParam.StructModelWorkingDirectory, connectionPoint.ProjectFileName);
			new ProjectExtractor().Extract(connectionProjectAbsolutePath, connectionWorkingDir);
			return connectionWorkingDir;
		}
	}
}
