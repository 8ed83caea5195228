/*
 * Creates, loads and stores project metadata as XML at the path ProjectsDirectoryStructureHelper
 * derives from a project location. Create fills a new ProjectInfo and writes it at once through
 * Save. Get and Save use XmlSerializer on that same path, so Get reads back what Save wrote.
 */
using PrideZa;
using PrideZa.Common;
using PrideZa.Helpers;
using PrideZa.Model;
using System.IO;
using System.Xml.Serialization;

namespace PrideZa
{
    /// <summary>
    /// tools for project info
    /// </summary>
    public static class ProjectInfoTools
    {
        /// <summary>
        /// Returns null without writing anything when projectLocation is null; otherwise the
        /// returned object has already been saved.
        /// </summary>
        public static ProjectInfo Create(ProjectLocationInfo projectLocation, 
            SyneLin.OpenModel.CountryCode countryCode, 
            OriginType origin, 
            SourceAppType sourceApp = SourceAppType.IdeaConnection,
            string sourceAppName = "PrideZa",
            SyneLin.WsLibCssService.AmericanSubcode designSubcode = default(SyneLin.WsLibCssService.AmericanSubcode),
            SyneLin.OpenModel.Concrete.NationalAnnexCode nationalAnnex = default(SyneLin.OpenModel.Concrete.NationalAnnexCode))
        {
            if (projectLocation == null)
                return null;

            // Created and Modified get the same UTC moment, Version starts at "1", and every call
            // gets a new ProjectId.
            var info = new ProjectInfo()
            {
                Version = "1",
                CountryCode = countryCode,
                Created = System.DateTime.UtcNow,
                Modified = System.DateTime.UtcNow,
                Origin = origin,
                ProjectId = System.Guid.NewGuid(),
                SourceApp = sourceApp,
                SourceAppName = sourceAppName,
                DesignSubcode = designSubcode,
                NationalAnnex = nationalAnnex
            };

            Save(info, projectLocation);
            return info;
        }
        /// <summary>
        /// Exceptions from opening or deserializing the file reach the caller unchanged.
        /// </summary>
        public static ProjectInfo Get(ProjectLocationInfo projectLocation)
        {
            var fullPath = ProjectsDirectoryStructureHelper.GetProjectInfoFullPath(projectLocation);

            ProjectInfo info;
            XmlSerializer deserializer = new XmlSerializer(typeof(ProjectInfo));
            using (TextReader reader = new StreamReader(fullPath))
            {
                info = (ProjectInfo)deserializer.Deserialize(reader);
            }

            return info;
        }

        public static void Save(ProjectInfo projectInfo, ProjectLocationInfo projectLocation)
        {
            var fullPath = ProjectsDirectoryStructureHelper.GetProjectInfoFullPath(projectLocation);

            XmlSerializer serializer = new XmlSerializer(typeof(ProjectInfo));
            // StreamWriter creates or truncates the file, so Save replaces any existing project
            // info completely.
            using (TextWriter writer = new StreamWriter(fullPath))
            {
                serializer.Serialize(writer, projectInfo);
            }
        }
    }
}
