/*
 * Loads a structural model, and optionally its analysis results, from an XML file into a
 * caller-supplied structural model through a fixed sequence of load steps. UpdateStructuralModel
 * is the public entry point. It resets the non-conformity collectors and runs
 * UpdateStructuralModelRun. If anything throws, it clears the model and returns the exception
 * message. The run reads the main XML and an optional companion version file, resolves the country
 * code, and picks country-specific import operations that share the materials map. It then calls
 * the loaders in order, reporting progress at fixed percentages scaled into the caller's range and
 * checking for cancellation between stages.
 */
using GALVENO;
using CI.CrossSection;
using CI.DataStorage;
using CI.Generic;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.Loading;
using CI.Loading.Geometry;
using CI.Material;
using CI.ProjectData;
using GALVENO.Services;
using GALVENO.Services.FilePath;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Setup;
using CI.StructuralElements;
using GALVENO.StructModel.ApiServices;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel;
using SyneLin.OpenModel;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Loading;
using CSCParameter;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel.Result;
using SyneLin.OpenModel.Structure;
using SyneLin.MPRL;
using SyneLin.MPRL.MotherPolypointList;
using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using AnalysisModel;
using SyneLin.OpenModel.BaseNodes;
using SyneLin.OpenModel.Reference;

namespace StructuralModelTools
{
    public partial class StructuralModelFromXML
    {
        /// <summary>
        /// Starts every id-keyed lookup empty and puts the options back to their defaults, so
        /// impulse-related loading stays off until a caller sets LoadImpulses.
        /// </summary>
        public StructuralModelFromXML()
        {
            mapNodes = new Dictionary<int, IPoint3D>();
            mapElement2D = new Dictionary<int, IElement2D>();
            mapMaterials = new Dictionary<int, IMaterial>();
            mapLoadCase = new Dictionary<int, ILoadCase>();
            mapLoadGroup = new Dictionary<int, ILoadGroup>();
            mapCrossSections = new Dictionary<int, ICrossSection>();
            mapPolyLine = new Dictionary<int, IPolyLine3D>();
            mapReveresed = new Dictionary<IRegion3D, bool>();
            mapMember1D = new Dictionary<int, IMember1D>();
            mapMember1DName = new Dictionary<string, IMember1D>();
            defFile = null;
            LoadImpulses = false;
            // Undefined until UpdateStructuralModelRun resolves the real code from the XML; an
            // unresolved code aborts the run with an exception.
            countryCode = GALVENO.CountryCode.Undefined;
            importOperations = null;
        }

        /// <summary>
        /// Static, so every instance writes to the same logger.
        /// </summary>
        private static readonly IIdeaLogger ideaLogger = LoggerManager.CreateLogger(IdeaEnvironment.AssemblyName);

        private IDictionary<int, IPoint3D> mapNodes;
        private IDictionary<int, IElement2D> mapElement2D;
        private IDictionary<int, IMember1D> mapMember1D;
        private IDictionary<string, IMember1D> mapMember1DName;
        private IDictionary<int, IMaterial> mapMaterials;
        private IDictionary<int, ILoadCase> mapLoadCase;
        private IDictionary<int, ILoadGroup> mapLoadGroup;
        /// <summary>
        /// Filled only when an analysis model is supplied, and only after load cases and load
        /// groups have been loaded into the structural model.
        /// </summary>
        private IDictionary<string, int> mapLoadCaseName;
        private IList<GeneratedCssOnArbitraryBeam> generatedCssOnArbitraryBeamList = new List<GeneratedCssOnArbitraryBeam>();
        private IDictionary<int, ICrossSection> mapCrossSections;
        private IDictionary<int, IPolyLine3D> mapPolyLine;
        /// <summary>
        /// Keyed by region object rather than by id, unlike the other lookups.
        /// </summary>
        private IDictionary<IRegion3D, bool> mapReveresed;
        /// <summary>
        /// Parsed version file that sits next to the XML; stays null when that file does not exist,
        /// and is passed to the country-code and category-code lookups alongside the main XML.
        /// </summary>
        private XElement defFile;
        private bool loadImpulses;
        private IDictionary<string, int> mapCreatedCssIndex;

        private GALVENO.CountryCode countryCode;
        /// <summary>
        /// Chosen by country code during the run and built with nonConfItems, importNonConformity
        /// and mapMaterials, so it works on the same materials map and issue list as this class.
        /// </summary>
        private StructuralModelFromXMLOperations importOperations;

        private IList<ArbitraryBeamDataXml> arbitraryBeamDatabList;
        private IList<HaunchDataXml> haunchBeamDataList;
        private IList<GeneratedCss> generatedCssList;
        private IList<ICrossSection> ribCssList;

        /// <summary>
        /// Both collectors are recreated at the start of every UpdateStructuralModel call, so
        /// issues never carry over from an earlier import.
        /// </summary>
        private NonConformityImportItems nonConfItems;
        private IList<INonConformityIssue> importNonConformity;

        /// <summary>
        /// When true, the run also loads result combinations, polylines, regions, surface, line and
        /// point loads, and structures after the analysis model is prepared.
        /// </summary>
        public bool LoadImpulses { get { return loadImpulses; } set { loadImpulses = value; } }

        /// <summary>
        /// Returns true only when the run reaches its end. It returns false for a country other
        /// than Czech Republic or USA, or after any exception, including cancellation. On failure
        /// nonConformity holds the exception message, and on success it stays empty. Progress is
        /// reported between percentProgressFrom and percentProgressTo.
        /// </summary>
        public bool UpdateStructuralModel(BackgroundWorker worker, string xmlFilePath, IStructuralModel structuralModel, AnalysisModel.IAnalysisModel analysisModel, SyneLin.MPRL.IMprlManager mprl, ref string nonConformity, ref IList<INonConformityIssue> nonConfList, Func<ICrossSection, IDictionary<int, IList<FibreSettings>>, bool> recalculateGeneralCrossSection, int percentProgressFrom = 0, int percentProgressTo = 100)
        {
            nonConformity = string.Empty;
            nonConfItems = new NonConformityImportItems();
            importNonConformity = new List<INonConformityIssue>();

            // Stays false when UpdateStructuralModelRun throws, because the assignment never
            // completes.
            bool RunBool = false;
            try
            {
                ideaLogger.Info($"Loading .xml file {xmlFilePath}", null);
                RunBool = UpdateStructuralModelRun(worker, xmlFilePath, structuralModel, analysisModel, mprl, recalculateGeneralCrossSection, percentProgressFrom, percentProgressTo);
            }
            catch (Exception e)
            {
                ideaLogger.Error("Exception in StructuralModelFromXML", e);
                // Clearing the model and preparing a new one leaves it empty rather than
                // half-filled. A cancel raised by CheckCancel ends here too, so a cancelled import
                // also clears the model and reports the cancel text.
                structuralModel.Model.Clear();
                structuralModel.PrepareNewStructuralModel();
                nonConformity = e.Message;
            }
            ideaLogger.Info("Loading .xml file status " + RunBool.ToString(), null);

            // Set after the try/catch, so the caller receives the issues gathered before a failure
            // as well.
            nonConfList = importNonConformity;

            return RunBool;
        }

        /// <summary>
        /// Stage order is fixed. It runs project setup, materials, cross-sections, beams and slabs,
        /// members and elements, loads and buckling, analysis-model preparation, the optional
        /// impulse stages, and finally results when an analysis model is given.
        /// </summary>
        private bool UpdateStructuralModelRun(BackgroundWorker worker, string xmlFilePath, IStructuralModel structuralModel, AnalysisModel.IAnalysisModel analysisModel, SyneLin.MPRL.IMprlManager mprl, Func<ICrossSection, IDictionary<int, IList<FibreSettings>>, bool> recalculateGeneralCrossSection, int percentProgressFrom = 0, int percentProgressTo = 100)
        {
            if (worker != null)
            {
                worker.ReportProgress(percentProgressFrom, xmlFilePath);
            }
            // Scales the fixed stage percentages into the caller's range. For example, with from
            // 20 and to 60 the factor is 0.4, so the 50 stage reports 20 + (int)(50 * 0.4) = 40.
            double percCoef = (percentProgressTo - percentProgressFrom) / 100.0;

            XElement idea = XElement.Load(xmlFilePath);
            XNamespace space = idea.GetDefaultNamespace();

            // The version file path is the XML path with the version extension appended to it, not
            // substituted for the existing extension.
            string defFilePath = xmlFilePath + ExportOperations.VersionExtension;
            if (File.Exists(defFilePath))
            {
                ideaLogger.Info($"Version file {defFilePath}", null);
                defFile = XElement.Load(defFilePath);
            }

            if (worker != null)
            {
                CheckCancel(worker, structuralModel);
                worker.ReportProgress(percentProgressFrom + (int)(10 * percCoef), AppResources.Splash_Screen_ProgressText_ClearingStructuralModel);
            }

            NationalAnnexCode nationalAnnexCode = NationalAnnexCode.Undefined;
            // Reads both the main XML and the version file, and also returns the national annex
            // code used in the Czech branch.
            countryCode = XmlOperation.FindCountryCode(space, idea, defFile, out nationalAnnexCode);
            if (countryCode == GALVENO.CountryCode.Undefined)
            {
                // Caught by UpdateStructuralModel, which then clears the model.
                throw new Exception(AppResources.Exceptions_CountryCodeCantBeLoaded);
            }

            // Runs before project data is fetched, so the lookup below sees the model as set up
            // for this country.
            structuralModel.SetupFromXML(countryCode, mprl);

            // Uses the first project data object in the container; a fresh one is created only
            // when the container holds none.
            IProjectData projectData = structuralModel.Model.GetContainer<IProjectData>().Objects.Values.FirstOrDefault();
            if (projectData == null)
            {
                projectData = structuralModel.Factory.CreateProjectData();
            }

            // Only two countries are handled. Any other code calls EndUpdate and returns false
            // without loading anything and without clearing the model, after SetupFromXML has
            // already run.
            switch (countryCode)
            {
                case GALVENO.CountryCode.Czech_Republic:
                    importOperations = new StructuralModelFromXMLOperations_CZ(nonConfItems, importNonConformity, mapMaterials);

                    // Applies the national annex from the XML to Eurocode project loadings before
                    // FixAllEcParameters, and only when loadings exist.
                    if (projectData.GetProjectDataLoadings() != null)
                    {
                        if (projectData.GetProjectDataLoadings() is IProjectDataEc projectDataLoadingEc)
                        {
                            projectDataLoadingEc.NationalAnnexCode = nationalAnnexCode;
                        }
                        projectData.FixAllEcParameters();
                    }

                    break;
                case GALVENO.CountryCode.United_States_of_America:
                    importOperations = new StructuralModelFromXMLOperations_USA(nonConfItems, importNonConformity, mapMaterials);
                    break;
                default:
                    structuralModel.EndUpdate();
                    return false;
            }

            String loadingNonconformity;
            String windNonconformity;
            String snowNonconformity;
            String barrierNonconformity;
            // The four strings are applied as the loading, wind, snow and barrier category codes.
            // They are applied for both countries, and only when SetCategoryCodes reports success.
            if (XmlOperation.SetCategoryCodes(space, idea, defFile, out loadingNonconformity, out windNonconformity, out snowNonconformity, out barrierNonconformity))
            {
                projectData.SetLoadingCategoryCode(loadingNonconformity);
                projectData.SetWindloadingCategoryCode(windNonconformity);
                projectData.SetSnowsloadingCategoryCode(snowNonconformity);
                projectData.SetBarrierloadingCategoryCode(barrierNonconformity);
                projectData.FixAllEcParameters();
            }

            ideaLogger.Info("CalculateImportOperations", null);
            // Runs before any material is loaded and receives the model's global axis system.
            LoadOpenModelXml(space, idea, structuralModel.GlobalAxisSystem);

            if (worker != null)
            {
                CheckCancel(worker, structuralModel);
                worker.ReportProgress(percentProgressFrom + (int)(20 * percCoef), AppResources.Splash_Screen_ProgressText_MaterialsLoading);
            }
            ideaLogger.Info("LoadMaterials", null);
            // Progress reaches 20, 30 and 40 percent before materials, cross-sections and general
            // cross-sections. The beam, slab, member and element stages that follow report no
            // progress of their own.
            LoadMaterials(space, idea, structuralModel);

            if (worker != null)
            {
                CheckCancel(worker, structuralModel);
                worker.ReportProgress(percentProgressFrom + (int)(30 * percCoef), AppResources.Splash_Screen_ProgressText_CrossSectionsLoading);
            }
            ideaLogger.Info("LoadCrossSections", null);
            // The recalculateGeneralCrossSection callback goes to this loader and to the loader
            // for cross-sections on arbitrary beams.
            LoadCrossSections(space, idea, structuralModel, recalculateGeneralCrossSection);

            if (worker != null)
            {
                CheckCancel(worker, structuralModel);
                worker.ReportProgress(percentProgressFrom + (int)(40 * percCoef), AppResources.Splash_Screen_ProgressText_GeneralCrossSectionsLoading);
            }
            ideaLogger.Info("LoadGeneralCrossSections", null);
            LoadGeneralCrossSections(space, idea, structuralModel);

            ideaLogger.Info("LoadArbitraryBeams", null);
            LoadArbitraryBeams(space, idea, structuralModel);

            ideaLogger.Info("LoadCrossSectionsOnArbitraryBeams", null);
            LoadCrossSectionsOnArbitraryBeams(space, idea, structuralModel, recalculateGeneralCrossSection);
            // Haunches are loaded right after the cross-sections on arbitrary beams, and before
            // ribs, members and elements.
            LoadHaunchesOnBeams(space, idea, structuralModel);

            ideaLogger.Info("LoadRibOnConcreteSlabs", null);
            LoadRibOnConcreteSlabs(space, idea, structuralModel);

            ideaLogger.Info("LoadConcrateStatus", null);
            LoadConcrateStatus(space, idea, structuralModel);

            ideaLogger.Info("LoadMembers", null);
            LoadMembers(space, idea, structuralModel);

            ideaLogger.Info("LoadElements", null);
            LoadElements(space, idea, structuralModel);

            ideaLogger.Info("LoadArbitraryBeamForCsss", null);
            LoadArbitraryBeamForCsss(space, idea, structuralModel);

            ideaLogger.Info("LoadMembers2D", null);
            LoadMembers2D(space, idea, structuralModel);

            ideaLogger.Info("LoadElements2D", null);
            LoadElements2D(space, idea, structuralModel);

            if (worker != null)
            {
                CheckCancel(worker, structuralModel);
                worker.ReportProgress(percentProgressFrom + (int)(50 * percCoef), AppResources.Splash_Screen_ProgressText_LoadCasesLoading);
            }
            ideaLogger.Info("LoadLoadCases", null);
            // Load cases come before load groups, with progress at 50 and 60 percent.
            LoadLoadCases(space, idea, structuralModel);

            if (worker != null)
            {
                CheckCancel(worker, structuralModel);
                worker.ReportProgress(percentProgressFrom + (int)(60 * percCoef), AppResources.Splash_Screen_ProgressText_LoadGroupsLoading);
            }
            ideaLogger.Info("LoadLoadGroups", null);
            LoadLoadGroups(space, idea, structuralModel);

            if (worker != null)
            {
                CheckCancel(worker, structuralModel);
                worker.ReportProgress(percentProgressFrom + (int)(65 * percCoef), AppResources.Splash_Screen_ProgressText_BucklingDefinitionsLoading);
            }
            ideaLogger.Info("LoadBucklingDefinitions", null);
            // Buckling definitions are loaded before buckling results, with the last progress
            // step, 65 percent, before the analysis model is prepared.
            LoadBucklingDefinitions(space, idea, structuralModel);

            ideaLogger.Info("LoadBucklingResults", null);
            LoadBucklingResults(space, idea, structuralModel);

            ideaLogger.Info("PrepareAnalysisModel", null);
            // Runs on every successful pass, whether or not LoadImpulses is set, and before the
            // optional impulse stages and the results.
            StructuralModelToolsOperations.PrepareAnalysisModel(structuralModel, analysisModel);

            // Skipped entirely unless the caller sets LoadImpulses to true.
            if (LoadImpulses)
            {
                ideaLogger.Info("LoadResultCombinations", null);
                LoadResultCombinations(space, idea, structuralModel);

                ideaLogger.Info("LoadPolyLines", null);
                LoadPolyLines(space, idea, structuralModel);

                ideaLogger.Info("LoadRegions", null);
                LoadRegions(space, idea, structuralModel);

                ideaLogger.Info("LoadRegions", null);
                LoadSurfaceLoads(space, idea, structuralModel);

                ideaLogger.Info("LoadLineLoads", null);
                LoadLineLoads(space, idea, structuralModel);

                ideaLogger.Info("LoadPointLoads", null);
                LoadPointLoads(space, idea, structuralModel);

                ideaLogger.Info("LoadImpulses", null);
                LoadStructures(space, idea, structuralModel);
            }

            if (worker != null)
            {
                CheckCancel(worker, structuralModel);
                worker.ReportProgress(percentProgressFrom + (int)(70 * percCoef), AppResources.Splash_Screen_ProgressText_ResultsLoading);
            }
            // Without an analysis model the results block is skipped and progress jumps from 70
            // percent straight to percentProgressTo.
            if (analysisModel != null)
            {
                // Built from the load cases already loaded into the structural model, and
                // available to the connection and result loaders that follow.
                mapLoadCaseName = StructuralModelToolsOperations.GetMapLoadCaseName(structuralModel);
                StructuralModelToolsOperations.AssignLoadCases(structuralModel, analysisModel);

                // Connections are loaded twice. This first pass uses the local principle with
                // true; the second, after the 90 percent report, uses principle with false.
                LoadConnections(space, idea, structuralModel, analysisModel, LocalPrinciple.local, true);

                if (worker != null)
                {
                    CheckCancel(worker, structuralModel);
                    worker.ReportProgress(percentProgressFrom + (int)(90 * percCoef), AppResources.Splash_Screen_ProgressText_ResultsLoading);
                }

                LoadConnections(space, idea, structuralModel, analysisModel, LocalPrinciple.principle, false);

                LoadResults(space, idea, structuralModel);

                // Member load-case assignment runs after results are loaded, followed by adding
                // internal forces to members and finally the analysis model itself.
                StructuralModelToolsOperations.AssignLoadCasesOnMembers(structuralModel, analysisModel);

                (analysisModel as AnalysisModelK2).AddInternalForcesToMembers();
                analysisModel.AddAnalysisModel();
            }

            if (worker != null)
            {
                worker.ReportProgress(percentProgressTo, AppResources.Splash_Screen_ProgressText_ResultsLoading);
            }
            // EndUpdate closes the update on success. The unsupported-country branch and
            // CheckCancel call it on their own before leaving.
            structuralModel.EndUpdate();
            return true;
        }

        /// <summary>
        /// Cancellation is seen only at the stage boundaries where this is called, so a cancel
        /// request takes effect at the next check. The method ends the update and then throws, and
        /// UpdateStructuralModel's catch turns that into a cleared model and a false result with
        /// the cancel message.
        /// </summary>
        private void CheckCancel(BackgroundWorker worker, IStructuralModel structuralModel)
        {
            if (worker.CancellationPending == true)
            {
                structuralModel.EndUpdate();
                throw new Exception(AppResources.Exceptions_LoadingCanceled);
            }
        }
    }
}
