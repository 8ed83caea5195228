/*
 * Manages the working directory of a project and the service objects built on it. OpenProject
 * extracts the project archive into a working directory and passes it to OpenProjectFromDir.
 * OpenProjectFromDir builds the structural model, the result manager, an optional analysis model,
 * the check-result storage and the validation service inside one read-only transaction, and
 * collects them in a ServiceInputData. CloseOpenedProject is the counterpart that disposes those
 * parts and can delete the directory, and both opening paths call it when opening fails.
 * CopySettings moves the custom settings files between project locations, and CloneProjectNew
 * starts a fresh project that carries over the conversion tables.
 */
using System;
using System.IO;
using System.IO.Compression;

using CI.Common.Tools;
using GALVENO.StructModel;
using GALVENO.Results;
using GALVENO.ArchiveTools;
using CI.Common;
using GALVENO.Services.CheckResults;
using GALVENO.StructModel.FeModel;
using PrideZa;
using PrideZa.Diagnostics;
using AnalysisModel;
using GALVENO.Services.Common;
using CI.DataModel;
using SyneLin.MPRL;

namespace SyneLin.IdeaProject
{    
    public static class IdeaProjectTools
    {
        #region Logging
        /// <summary>
        /// One logger shared by every method of this class; the static constructor sets it before
        /// any method runs.
        /// </summary>
        private static IIdeaLogger ideaLogger;

        static IdeaProjectTools()
        {
            ideaLogger = PrideZa.Diagnostics.IdeaDiagnostics.GetLogger("common.ideaproject.tool");
        }
        #endregion

        /// <summary>
        /// Creates a new, empty project and copies the conversion tables database of the given
        /// model into its directory. It returns the new project's parameters; apart from reading
        /// its conversion table provider, the given parameters are left as they were.
        /// </summary>
        public static IServiceInputParam CloneProjectNew(IServiceInputParam serviceInputData)
        {
            SyneLin.IdeaProject.IdeaProject ideaProject = new SyneLin.IdeaProject.IdeaProject(null);
            string directoryToCompress = ideaProject.New(null);
            serviceInputData.StructuralModel.GetConversionTablesProvider().CopyConversionTablesDbFileName(directoryToCompress);
            return ideaProject.ServiceInputParam;
        }

        public static void CloseOpenedProject(IServiceInputParam serviceInputData, bool deleteDirectory = true)
        {
            if (serviceInputData == null)
                return;
            // The path is read before anything is disposed, so it can still be used to delete the
            // directory at the end.
            string currPath = serviceInputData.StructModelWorkingDirectory;
            ideaLogger.LogDebug($"CloseOpenedProject currentPath = '{currPath}'");

            // Each part is disposed and then set to null, so a second call, or a call on a
            // half-built object, skips parts that are already gone.
            if (serviceInputData.ProjectResultManager != null)
            {
                ideaLogger.LogDebug($"CloseOpenedProject : disposing ProjectResultManager");
                ((IDisposable)serviceInputData.ProjectResultManager).Dispose();
                serviceInputData.ProjectResultManager = null;
            }

            if (serviceInputData.StructuralModel != null)
            {
                ideaLogger.LogDebug($"CloseOpenedProject : disposing StructuralModel");
                // check if stuctModel has the correct transaction and patch it, otherwise endtransaction fails
                serviceInputData?.StructuralModel?.ContainerStorage.BeginTransaction(TransactionType.Readonly);
                ((IDisposable)serviceInputData.StructuralModel).Dispose();
                serviceInputData.StructuralModel = null;
            }

            if (serviceInputData.CheckResultStorage != null)
            {
                ideaLogger.LogDebug($"CloseOpenedProject : disposing CheckResultStorage");
                serviceInputData.CheckResultStorage.Dispose();
                serviceInputData.CheckResultStorage = null;
            }

            if (serviceInputData.AnalysisModel != null)
            {
                ideaLogger.LogDebug($"CloseOpenedProject : disposing AnalysisModel");
                serviceInputData.AnalysisModel.Dispose();
                serviceInputData.AnalysisModel = null;
            }

            // Callers that must keep the extracted files pass false, as OpenProjectFromDir does
            // when opening fails.
            if (deleteDirectory)
            {
                if (currPath != null || currPath != String.Empty)
                {
                    if (Directory.Exists(currPath))
                    {
                        ideaLogger.LogDebug($"CloseOpenedProject : deleting '{currPath}'");
                        DiskOperations.DeleteDirectory(currPath);
                    }
                }
            }

        }

        /// <summary>
        /// Copies the custom calc settings file and the custom report settings file between the two
        /// locations that the helper returns for its flag. ToTemp reads each file from the false
        /// location and writes it to the true location, and any other direction does the reverse. A
        /// file that does not exist at the source is skipped, and an existing target is
        /// overwritten.
        /// </summary>
        public static void CopySettings(CopyDirection direction, ProjectLocationInfo projectLocation)
        {
            bool isToTemp = direction == CopyDirection.ToTemp;

            // Copy existing custom calc settings file
            String originalSettingsPath = ProjectsDirectoryStructureHelper.GetSubStructuresCalcSettingsPath(projectLocation, !isToTemp);
            if (File.Exists(originalSettingsPath))
            {
                string settingsPath = ProjectsDirectoryStructureHelper.GetSubStructuresCalcSettingsPath(projectLocation, isToTemp);
                File.Copy(originalSettingsPath, settingsPath, true);
            }

            // Copy existing custom report settings file
            string originalReportSettingPath = ProjectsDirectoryStructureHelper.GetSubStructuresReportSettingsPath(projectLocation, !isToTemp);
            if (File.Exists(originalReportSettingPath))
            {
                string reportSettingsPath = ProjectsDirectoryStructureHelper.GetSubStructuresReportSettingsPath(projectLocation, isToTemp);
                File.Copy(originalReportSettingPath, reportSettingsPath, true);
            }
        }

        /// <summary>
        /// Extract the project file to the working directory
        /// </summary>
        /// <param name="projectPath">path to the project file</param>
        /// <param name="projWorkingDir">directory the project is extracted to</param>
        public static void ExtractProjectToDir(string projectPath, string projWorkingDir)
        {
            ProjectExtractor extractor = new ProjectExtractor();
            extractor.Extract(projectPath,projWorkingDir );           
        }

        /// <summary>
        /// Extract the project file and open it from the working directory.
        /// </summary>
        /// <param name="projectPath">path to the project file</param>
        /// <param name="projWorkingDir">directory the project is extracted to</param>
        /// <param name="mprl">interface for working with MPRL</param>
        /// <exception cref="System.Exception"></exception>
        public static IServiceInputParam OpenProject(string projectPath, string projWorkingDir, IMprlManager mprl)
        {
            // Null paths are logged as empty text so the message can still be formatted.
            ideaLogger.LogInformation($"IdeaProjectTools.OpenProject projectPath='{(projectPath == null ? string.Empty : projectPath)}', dirToCompress = '{(projWorkingDir == null ? string.Empty : projWorkingDir)}'");
            IServiceInputParam serviceInputParam = null;
            try
            {
                ExtractProjectToDir(projectPath, projWorkingDir);                
                serviceInputParam = OpenProjectFromDir(projWorkingDir, mprl);
                // The project name is the file name of the archive, for example "bridge.ideaCon"
                // from a full path.
                serviceInputParam.ProjectName = Path.GetFileName(projectPath);
            }
            catch (Exception ex)
            {
                ideaLogger.LogDebug($"OpenProject failed : projectPath='{(projectPath == null ? string.Empty : projectPath)}', dirToCompress = '{(projWorkingDir == null ? string.Empty : projWorkingDir)}'", ex);
                // closing will free the lock so the file can be removed
                CloseOpenedProject(serviceInputParam);
                serviceInputParam = null;
                throw;                
            }
            ideaLogger.LogDebug($"OpenProject succeeded : projectPath='{(projectPath == null ? string.Empty : projectPath)}', dirToCompress = '{(projWorkingDir == null ? string.Empty : projWorkingDir)}'");
            return serviceInputParam;
        }        

        /// <summary>
        /// Open project from the working directory.
        /// </summary>
        /// <param name="projWorkingDir">internal dir</param>
        /// <param name="mprl">interface for working with MPRL</param>
        /// <returns>IServiceInputParam</returns>
        public static IServiceInputParam OpenProjectFromDir(string projWorkingDir, IMprlManager mprl, ILibEntityRepository libEntityRepository = null, Stream structModelDb = null)
        {
            GALVENO.StructModel.StructuralModel structuralModel = null;
            var data = new ServiceInputData() { StructModelWorkingDirectory = projWorkingDir, };

            if (structModelDb != null)
            {
                ideaLogger.LogDebug($"OpenProjectFromDir - open from stream working dir = '{projWorkingDir}'");
                structuralModel = new StructuralModel(Path.Combine(projWorkingDir, DefaultFileNames.StructModelDatabase), mprl, libEntityRepository, structModelDb);
            }
            else
            {
                ideaLogger.LogDebug($"OpenProjectFromDir - open from stream working dir = '{projWorkingDir}' libEntityRepository = is passed{libEntityRepository != null}");
                structuralModel = new StructuralModel(Path.Combine(projWorkingDir, DefaultFileNames.StructModelDatabase), mprl, libEntityRepository, null);
            }

            data.StructuralModel = structuralModel;
            // Set just before the return, so the finally block can tell success from an exception.
            bool opened = false;

            try
            {
                // Everything below reads the model inside this read-only transaction; the finally
                // block commits and ends it on both success and failure.
                structuralModel.ContainerStorage.BeginTransaction(TransactionType.Readonly);

                SolverResultManagerFactory solverResutManagerFactory = new SolverResultManagerFactory(data);
                // The result manager loads analysis models from the analysis model directory
                // through AnalysisModelK2 and creates solver result managers through a factory
                // bound to this same data object.
                ProjectResultManager projectResultManager = new ProjectResultManager(DefaultFileNames.GetAnalysisModelDir(projWorkingDir), (object path) => AnalysisModelK2.GetInstance(path.ToString()), new Func<IAnalysisModelDescriptor, ISolverResultManager>(solverResutManagerFactory.Create), structuralModel.AnalysisModelManagerData);
                data.ProjectResultManager = projectResultManager;

                // The analysis model is loaded only when the model holds at least one descriptor;
                // otherwise AnalysisModel stays null.
                if (structuralModel.AnalysisModelManagerData.Count > 0)
                {
                    IAnalysisModelDescriptor analysisModelDescriptorData = structuralModel.AnalysisModelManagerData.AnalysisModelDescriptorData;
                    data.AnalysisModel = projectResultManager.GetAnalysisModel(analysisModelDescriptorData);
                }

                // This must run before the validation service is created, because that service
                // takes the check-result storage that this call creates.
                ValidateResultStorage(string.Empty, data);
                data.ResultValidationService = new ResultValidationService(structuralModel, projectResultManager, data.CheckResultStorage);

                opened = true;
                return data;
            }
            finally
            {
                structuralModel.Commit();
                structuralModel.ContainerStorage.EndTransaction();
                // On failure, the parts built so far are disposed but the working directory is
                // kept.
                if (!opened)
                    CloseOpenedProject(data, false);
            }
        }

        /// <summary>
        /// Makes sure the check-results directory exists under the working directory stored in the
        /// parameters. Storage is created only when none is attached yet, so repeated calls reuse
        /// the existing storage.
        /// </summary>
        public static void ValidateResultStorage(string workingDir, IServiceInputParam serviceInputParam)
        {
            string checkResultsDirectory = DefaultFileNames.GetCheckResultsDirectory(serviceInputParam.StructModelWorkingDirectory);
            if (Directory.Exists(checkResultsDirectory) == false)
            {
                Directory.CreateDirectory(checkResultsDirectory);
            }

            if (serviceInputParam.CheckResultStorage == null)
            {
                string checkResultStoragePath = DefaultFileNames.GetCheckResultsPath(serviceInputParam.StructModelWorkingDirectory);
                serviceInputParam.CheckResultStorage = CheckResultStorageFactory.GetCheckResultStorage(checkResultStoragePath);
            }
            serviceInputParam.CheckResultStorage.IsOpen();
        }
    }
}
