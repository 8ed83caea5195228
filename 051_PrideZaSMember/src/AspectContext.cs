/*
 * Renders pictures of a structural model into a temporary directory for three kinds of views:
 * design geometry, analysis results and concrete check results. Each public method resolves a
 * GallerySupportForSMember and a PictureGalleryFactory from IocCB.Resolver. It then creates a root
 * gallery item and configures it through string-keyed AddSetup calls, starting with the shared
 * ones from AddCommonSetups. The root and the presentation data go to GeneratePicture, and the
 * method returns the path it built under tempDir. The supporter is disposed when each method's
 * using block ends, after GeneratePicture has run.
 */
using Unity;
using System;
using System.IO;
using AnalysisModel;
using SyneLin.PictureGallery;
using SyneLin.PictureGallery.Model;
using SyneLin.WsLibCssService;
using PrideZa.SMember.Services.Gallery;
using PrideZa.Structure;
using PrideZa.Structure.Presentation;
using GALVENO.UI;
using GALVENO.UI.Services.Concrete.Results;
using ViewType = CI.GraphicModel.ViewType;

namespace PrideZa.SMember
{
    internal static class AspectContext
    {
        /// <summary>
        /// Builds a geometry-only view from the caller's view direction; when fileName is null a
        /// new GUID plus ".png" is used, otherwise the given name is combined with tempDir
        /// unchanged.
        /// </summary>
        public static string CreateDesignViewPicture(
            string tempDir,
            IPresentationData source,
            ViewType viewDirection,
            string fileName = null)
        {
            // The using block keeps the supporter alive through GeneratePicture and disposes it
            // before the path is returned.
            using (GallerySupportForSMember smemberSupporter = IocCB.Resolver.Resolve<GallerySupportForSMember>())
            {
                PictureGalleryFactory pictureFac = IocCB.Resolver.Resolve<PictureGalleryFactory>();

                DirectoryInfo dirInfo = TempDir.GetDirInfo(tempDir);

                fileName = fileName ?? Guid.NewGuid().ToString() + ".png";

                string filePath = Path.Combine(tempDir, fileName);
                IPictureGalleryItem root = pictureFac.CreateRootCategory();
                root.Name = "DesignWorkspaceFolder";
                root.FileName = fileName;
                root.DataSource = smemberSupporter.AnythingAsAnyDataModel;

                // Passing false turns off the structure font setting for geometry-only pictures.
                AddCommonSetups(root, false);

                // NoResults is paired with IsGeometryOnly below so that the design view carries no
                // result values.
                root.AddSetup("ResultsType", PrideZa.Structure.Presentation.ResultsType.NoResults.ToString());
                // Only steel members are rendered translucent; every other material type gets the
                // default rendering mode.
                var geometryOnlyType = source.GetMaterialType() == MaterialType.steel
                    ? RenderingMode.Translucent.ToString() : RenderingMode.Default.ToString();
                root.AddSetup("GeometryOnlyType", geometryOnlyType);
                // The load case is fixed at 0 here, whatever the source holds.
                root.AddSetup("LoadCaseId", 0);
                root.AddSetup("IsSavedToBmp", false);
                root.AddSetup("IncludedStructurePoints", false);
                root.AddSetup("IsGeometryOnly", true);
                root.AddSetup("IsSizeSavedToImage", false);
                // The view direction is stored as its integer value; both results methods instead
                // always store ViewType3D.
                root.AddSetup("ViewType", (int)viewDirection);
                // All three methods pass null and 1.0 as the same third and fourth arguments, so
                // only the root setups and source differ between pictures.
                smemberSupporter.GeneratePicture(filePath, root, null, 1.0, source);
                return filePath;
            }
        }

        /// <summary>
        /// Always names the file with a new GUID; the deformed flag drives both the DeformedModel
        /// setup and the structure font, so deformed pictures also enable the font.
        /// </summary>
        public static string CreateResultsViewPicture(
            string tempDir,
            PrideZa.Structure.Presentation.IPresentationData source,
            int loadCaseId,
            int bucklingShape,
            PrideZa.Structure.Presentation.ResultsType resultType,
            AnalysisModel.SolverAnalysisType analysisType,
            bool deformed)
        {
            using (GallerySupportForSMember smemberSupporter = IocCB.Resolver.Resolve<GallerySupportForSMember>())
            {
            PictureGalleryFactory pictureFac = IocCB.Resolver.Resolve<PictureGalleryFactory>();

            DirectoryInfo dirInfo = TempDir.GetDirInfo(tempDir);

            string fileName = Guid.NewGuid().ToString() + ".png";

            string filePath = Path.Combine(tempDir, fileName);
            IPictureGalleryItem root = pictureFac.CreateRootCategory();
            root.Name = "ResultsWorkspaceFolder";
            root.FileName = fileName;
            root.DataSource = smemberSupporter.AnythingAsAnyDataModel;
            // Unlike the other two methods, the font setting here follows the deformed flag.
            AddCommonSetups(root, deformed);

            root.AddSetup("DeformedModel", deformed);
            root.AddSetup("ResultsType", resultType.ToString());
            root.AddSetup("GeometryOnlyType", RenderingMode.Box.ToString());
            // The same load case id goes to both LoadCaseId and ResultsLoadCaseId, unlike the
            // check-results picture, which sets LoadCaseId to 0.
            root.AddSetup("LoadCaseId", loadCaseId);
            root.AddSetup("ResultsLoadCaseId", loadCaseId);
            root.AddSetup("BucklingMode", bucklingShape);
            root.AddSetup("AnalysisType", analysisType.ToString());
            root.AddSetup("IsSavedToBmp", false);
            root.AddSetup("ViewType", (int)ViewType.ViewType3D);
            smemberSupporter.GeneratePicture(filePath, root, null, 1.0, source);
            return filePath;
            }
        }

        /// <summary>
        /// Produces an undeformed 3D picture of concrete check results showing utilisation,
        /// selected by checkResultInx.
        /// </summary>
        public static string CreateCheckResultsViewPicture(
            string tempDir,
            PrideZa.Structure.Presentation.IPresentationData source,
            int loadCaseId,
            int bucklingShape,
            PrideZa.Structure.Presentation.ResultsType resultType,
            AnalysisModel.SolverAnalysisType analysisType,
            CheckResultInx checkResultInx)
        {
            using (GallerySupportForSMember smemberSupporter = IocCB.Resolver.Resolve<GallerySupportForSMember>())
            {
            PictureGalleryFactory pictureFac = IocCB.Resolver.Resolve<PictureGalleryFactory>();

            DirectoryInfo dirInfo = TempDir.GetDirInfo(tempDir);

            string fileName = Guid.NewGuid().ToString() + ".png";

            string filePath = Path.Combine(tempDir, fileName);
            IPictureGalleryItem root = pictureFac.CreateRootCategory();
            root.Name = "ResultsWorkspaceFolder";
            root.FileName = fileName;
            root.DataSource = smemberSupporter.AnythingAsAnyDataModel;
            AddCommonSetups(root, false);

            root.AddSetup("DeformedModel", false);
            root.AddSetup("ResultsType", resultType.ToString());
            root.AddSetup("GeometryOnlyType", RenderingMode.Box.ToString());
            // Only ResultsLoadCaseId carries the caller's load case; LoadCaseId stays 0 as in the
            // design view.
            root.AddSetup("LoadCaseId", 0);
            root.AddSetup("ResultsLoadCaseId", loadCaseId);
            root.AddSetup("BucklingMode", bucklingShape);
            root.AddSetup("AnalysisType", analysisType.ToString());
            root.AddSetup("StructureModelType", StructureModelType.Concrete.ToString());
            // The enum is stored by its name text via ToString, as are the results, analysis and
            // concrete type setups.
            root.AddSetup("CheckResultInx", checkResultInx.ToString());
            root.AddSetup("IsSavedToBmp", false);
            root.AddSetup("ConcreteType", ConcretePresentationValueType.Utilisation.ToString());
            root.AddSetup("ViewType", (int)ViewType.ViewType3D);
            smemberSupporter.GeneratePicture(filePath, root, null, 1.0, source);
            return filePath;
            }
        }

        /// <summary>
        /// Adds the setups shared by all three pictures; fontEnabled sets
        /// GraphicsNamedImages_IsStructureFontEnabled, which the design and check methods pass as
        /// false and the results method passes as its deformed flag.
        /// </summary>
        private static void AddCommonSetups(IPictureGalleryItem rootCategory, bool fontEnabled)
        {
            rootCategory.AddSetup("UsingShellInteraction", true);
            rootCategory.AddSetup("IsParamInMB", false);
            rootCategory.AddSetup("IsPointLoadInMb", false);
            rootCategory.AddSetup("PointLoadLength", 5.0);
            rootCategory.AddSetup("GraphicsNamedImages_IsStructureFontEnabled", fontEnabled);
        }
    }
}
