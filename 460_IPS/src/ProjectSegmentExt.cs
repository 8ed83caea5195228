using PrideZa;

namespace IPS
{
    /// <summary>
    /// A project's segments: the working folder that a substructure of an open project keeps its
    /// results in (020's ProjectLocationCleaner deletes it once the model changes).
    /// </summary>
    public static class ProjectSegmentExt
    {
        public static string GetProjectSegmentPath(ProjectLocationInfo projectLocationInfo, int segmentId)
        {
            return ProjectsDirectoryStructureHelper.GetSubstructureWorkingDir(projectLocationInfo, segmentId);
        }
    }
}
