/*
 * Loads saved analysis and check results for the model's substructure from its working directory.
 * It also prepares default settings for displaying plate results. Open reads the analysis models,
 * derives per-load-case solver folders, builds FEM results and runs each check type only when its
 * folder exists. It then attaches check result storage and an RCS result object created by
 * reflection. OpenCheckResultStorage repeats only the storage step, and CreateResultsData stands
 * apart from both.
 */
using AnalysisModel;
using CI.Common;
using CI.Common.UnitConverters;
using GALVENO.Results;
using GALVENO.Results.Presenter;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SyneLin;
using SyneLin.Connections;
using SyneLin.Connections.Structure;
using PrideZa.Diagnostics;
using PrideZa.Structure.Results;
using GALVENO.Services.CheckResults;
using System.Reflection;
using PrideZa.Structure.Services;
using GALVENO.StructModel.Structure;

namespace PrideZa.Structure.Util
{
    public static class ResultsTools
    {
        /// <summary>
        /// model must be an ISteelStructureModel; otherwise the as cast yields null and the next
        /// line throws. If the working directory is missing, an empty Results object is returned.
        /// </summary>
        public static Results.Results Open(IIdeaProject project, object model, ICheckService checkService, CI.ProjectData.IAppSettings appSettings)
        {
            Results.Results results = new Results.Results();
            ISteelStructureModel steelModel = model as ISteelStructureModel;
            int substructureId = steelModel.Substructure.Id;
            string substructureWorkingDir = ProjectsDirectoryStructureHelper.GetSubstructureWorkingDir(project.ProjectLocation, substructureId);
            if (Directory.Exists(substructureWorkingDir))
            {
                // The base model is read from the working directory itself, and the imported,
                // linear and nonlinear models from subfolders of those names. All four feed
                // CreateFemResults.
                AnalysisModelK2 analysisModel = AnalysisModelK2.GetInstance(substructureWorkingDir);
                AnalysisModelK2 importedModel = AnalysisModelK2.GetInstance(Path.Combine(substructureWorkingDir, "Imported"));
                AnalysisModelK2 linearModel = AnalysisModelK2.GetInstance(Path.Combine(substructureWorkingDir, "Linear"));
                AnalysisModelK2 nlaModel = AnalysisModelK2.GetInstance(Path.Combine(substructureWorkingDir, "Nla"));
                NasPaths nasPaths = RetrieveNasPaths(steelModel, Path.Combine(substructureWorkingDir, "Analysis"));
                // GetCreatedStructMembers fills this list before it is passed to CreateFemResults.
                IList<IMember2D> link = new List<IMember2D>();
                Analyser.GetCreatedStructMembers(steelModel.Geometry, analysisModel, link);
                FemResults femResults = CalculationService.CreateFemResults(steelModel, analysisModel, importedModel, linearModel, nlaModel, link, nasPaths, false);
                string checkResultsDirectory = DefaultFileNames.GetCheckResultsDirectory(substructureWorkingDir);
                // The check results folder is created on demand, so the storage path used next
                // lies in an existing directory.
                if (!Directory.Exists(checkResultsDirectory))
                {
                    Directory.CreateDirectory(checkResultsDirectory);
                }
                ICheckResultStorage checkResultStorage = CheckResultStorageFactory.GetCheckResultStorage(DefaultFileNames.GetCheckResultsPath(substructureWorkingDir));
                // Each check type is evaluated only if ExistsDir finds its folder; otherwise that
                // result stays null.
                SMemberCheckResults checkResults = new SMemberCheckResults
                {
                    MNA = (ExistsDir(nasPaths.MnaNasDirectories) ? checkService.EvaluateMna(steelModel, femResults) : null),
                    LBA = (ExistsDir(nasPaths.LbaNasDirectories) ? checkService.EvaluateLba(steelModel, femResults) : null),
                    GMNIA = (ExistsDir(nasPaths.GmniaNasDirectories) ? checkService.EvaluateGmnia(steelModel, femResults) : null),
                    FrameNLA = (ExistsDir(nasPaths.FrameNlaNasDirectories) ? checkService.EvaluateFrameNla(steelModel, femResults, appSettings) : null),
                    FrameGMNIA = (ExistsDir(nasPaths.FrameGmniaNasDirectories) ? checkService.EvaluateFrameGmnia(steelModel, femResults, appSettings) : null),
                    CheckResultsStorage = checkResultStorage
                };
                results.FemResults = femResults;
                results.CheckResults = checkResults;
                // The RCS result type is found by name at run time. Assembly.Load throws if the
                // assembly is absent, and a missing type yields null, which makes CreateInstance
                // throw.
                Type type = Assembly.Load("PrideZa.SMember").GetType("PrideZa.SMember.Service.RCS.RcsCheckResults");
                results.RcsResults = (Activator.CreateInstance(type) as IRcsCheckResults);
            }
            return results;
        }

        /// <summary>
        /// Unlike Open, this does not require the working directory to exist, because
        /// CreateDirectory also creates any missing parent folders.
        /// </summary>
        public static ICheckResultStorage OpenCheckResultStorage(IIdeaProject project, object model)
        {
            ISteelStructureModel steelModel = model as ISteelStructureModel;
            int id = steelModel.Substructure.Id;
            string substructureWorkingDir = ProjectsDirectoryStructureHelper.GetSubstructureWorkingDir(project.ProjectLocation, id);
            string checkResultsDirectory = DefaultFileNames.GetCheckResultsDirectory(substructureWorkingDir);
            if (!Directory.Exists(checkResultsDirectory))
            {
                Directory.CreateDirectory(checkResultsDirectory);
            }
            return CheckResultStorageFactory.GetCheckResultStorage(DefaultFileNames.GetCheckResultsPath(substructureWorkingDir));
        }

        /// <summary>
        /// Only the first directory enumerated is checked; a null or empty dictionary counts as
        /// absent.
        /// </summary>
        private static bool ExistsDir(IDictionary<int, string> nasDirs) => (nasDirs != null) && (nasDirs.Count > 0) && Directory.Exists(nasDirs.Values.First());

        /// <summary>
        /// Registers one shared K2Results instance for seven plate and stress result types. It then
        /// sets up a display of principal membrane stress in one 2D scene at the bottom surface,
        /// with local force directions, stress output and an undeformed mesh.
        /// </summary>
        internal static void CreateResultsData(out IResultsData resultsData, out ISolverResultManager solverManager)
        {
            K2Results k2Results = new K2Results();
            solverManager = new SolverResultManager();
            solverManager.RegistreResultsLocation(TypeResults.NormalStress, k2Results);
            solverManager.RegistreResultsLocation(TypeResults.PrincipalMembraneStress, k2Results);
            solverManager.RegistreResultsLocation(TypeResults.PlateState, k2Results);
            solverManager.RegistreResultsLocation(TypeResults.PlateStrain, k2Results);
            solverManager.RegistreResultsLocation(TypeResults.PlateTrajectory, k2Results);
            solverManager.RegistreResultsLocation(TypeResults.PlateSurface, k2Results);
            solverManager.RegistreResultsLocation(TypeResults.PlateContour, k2Results);
            ResultsSettings resultsSettings = new ResultsSettings
            {
                TypeResults = TypeResults.PrincipalMembraneStress,
                ResultsSettingsGlobal = new ResultsSettingsGlobal
                {
                    Type2DScene3DScene = Type2DScene3DScene.One2DScene,
                    Location = Results2DLocation.Bottom
                }
            };
            resultsSettings.ResultsSettingsGlobal.InternalForcesSettings.InternalForceDirection = InternalForceDirection.Local;
            resultsSettings.ResultsSettingsGlobal.TypeForces = TypeForces.Stress;
            resultsSettings.ResultsSettingsGlobal.MeshDeformed = false;
            // The nested initializer without new sets ActResultsProp on the ResultsSettings object
            // the new ResultsData already exposes, instead of replacing that object. It selects
            // membrane-averaged equivalent stress with scale 1.
            resultsData = new GALVENO.Results.Presenter.ResultsData(resultsSettings)
            {
                ResultsSettings =
                {
                    ActResultsProp = new ResultsProperty("EquivalentStress", "EquivalentStress", ResultsEvaluationType.MembraneAver, new StressConverter(), 1f, GraphDirection.TopDown)
                }
            };
        }

        /// <summary>
        /// Builds one folder per load case and analysis type. For load case 3 the MNA folder is
        /// workDir\3\Mna, and the FrameGmnia folders are named Gmna. Duplicate load case ids make
        /// ToDictionary throw.
        /// </summary>
        private static NasPaths RetrieveNasPaths(ISteelStructureModel model, string workDir) => new NasPaths
        {
            MnaNasDirectories = model.Loading.LoadCases.ToDictionary(lc => lc.Id, lc => Path.Combine(workDir, $"{lc.Id}", "Mna")),
            LbaNasDirectories = model.Loading.LoadCases.ToDictionary(lc => lc.Id, lc => Path.Combine(workDir, $"{lc.Id}", "Lba")),
            GmniaNasDirectories = model.Loading.LoadCases.ToDictionary(lc => lc.Id, lc => Path.Combine(workDir, $"{lc.Id}", "Gmnia")),
            ImportedNasDirectories = model.Loading.LoadCases.ToDictionary(lc => lc.Id, lc => Path.Combine(workDir, $"{lc.Id}", "Imp")),
            FrameLinNasDirectories = model.Loading.LoadCases.ToDictionary(lc => lc.Id, lc => Path.Combine(workDir, $"{lc.Id}", "Linear")),
            FrameNlaNasDirectories = model.Loading.LoadCases.ToDictionary(lc => lc.Id, lc => Path.Combine(workDir, $"{lc.Id}", "Nla")),
            FrameGmniaNasDirectories = model.Loading.LoadCases.ToDictionary(lc => lc.Id, lc => Path.Combine(workDir, $"{lc.Id}", "Gmna"))
        };
    }
}
