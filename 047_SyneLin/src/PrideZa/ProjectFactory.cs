/*
 * Builds IIdeaProject instances, either as a new project or by opening one from a directory or a
 * database stream. CreateNew sets up a new IdeaProject's service input: working directory, project
 * info, structural model database, result manager, an optional analysis model, result validation
 * and the project temp folder. All of the model set-up runs inside one write transaction on the
 * model's container storage. The open methods delegate to IdeaProject.OpenProjectFromDir and
 * switch off temp-directory deletion on close.
 */
using AnalysisModel;
using GALVENO.ArchiveTools;
using CI.Common;
using CI.Common.Tools;
using CI.DataModel;
using GALVENO.Results;
using GALVENO.Services.Common;
using GALVENO.StructModel;
using SyneLin;
using SyneLin.MPRL;
using SyneLin.IdeaProject;
using PrideZa.AppAutomation;
using PrideZa.Diagnostics;
using System.IO;

namespace PrideZa
{
	public class ProjectFactory : IProjectFactory
	{
		private readonly IMprlManager mprl;

		private readonly IApplicationConfig applicationConfig;

		private static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("common.idearsideaproject.projectfactory");

		public ProjectFactory(IMprlManager mprl, IApplicationConfig appConfig)
		{
			applicationConfig = appConfig;
			this.mprl = mprl;
		}

		public IIdeaProject CreateNew(ProjectSettings newProjectSettings)
		{
			ideaLogger.LogDebug("CreateNew started.");
			IdeaProject ideaProject = new IdeaProject(mprl);
			// When no root is given, New creates a working directory under the main temp directory
			// and returns its path.
			string projWorkingDir = ideaProject.New(newProjectSettings?.ProjectLocationInfo?.Root);
			IServiceInputParam serviceInputParam = ideaProject.ServiceInputParam;
			ideaProject.LibraryEntityRepository = newProjectSettings.LibEntityRepository;
			ideaProject.ProjectLocation = newProjectSettings.ProjectLocationInfo;
			ideaProject.DeleteTempDirOnClose = newProjectSettings.ProjectLocationInfo == null;
			ideaProject.ProjectInfo = ProjectInfoTools.Create(newProjectSettings.ProjectLocationInfo, newProjectSettings.Code, newProjectSettings.Origin, newProjectSettings.SourceApp, newProjectSettings.SourceAppName, newProjectSettings.DesignSubcode, newProjectSettings.NationalAnnex);
			// With a relative struct-model location, the model directory becomes a subfolder of
			// the working directory and is created if absent. Otherwise it stays the working
			// directory that New set.
			if (!string.IsNullOrEmpty(newProjectSettings.StructModelRelLocation))
			{
				serviceInputParam.StructModelWorkingDirectory = Path.Combine(projWorkingDir, newProjectSettings.StructModelRelLocation);
				if (!Directory.Exists(serviceInputParam.StructModelWorkingDirectory))
				{
					ideaLogger.LogDebug("CreateNew creating directory '" + serviceInputParam.StructModelWorkingDirectory + "'");
					Directory.CreateDirectory(serviceInputParam.StructModelWorkingDirectory);
				}
				else
				{
					ideaLogger.LogDebug("CreateNew directory '" + serviceInputParam.StructModelWorkingDirectory + "' exists");
				}
			}
			StructuralModel structuralModel = new StructuralModel(Path.Combine(serviceInputParam.StructModelWorkingDirectory, DefaultFileNames.StructModelDatabase), mprl, newProjectSettings.LibEntityRepository, null);
			// Every model set-up step below runs in this one write transaction. The finally block
			// commits and ends it even when a step throws, so the storage is not left inside an
			// open transaction.
			structuralModel.ContainerStorage.BeginTransaction(TransactionType.Write);
			try
			{
				structuralModel.SetDesignCode(newProjectSettings.Code, mprl);
				serviceInputParam.StructuralModel = structuralModel;
				SolverResultManagerFactory solverResultManagerFactory = new SolverResultManagerFactory(serviceInputParam);
				// The result manager looks for analysis models under the analysis model directory,
				// opens each one by path through AnalysisModelK2, and gets solver result managers
				// from the factory.
				ProjectResultManager projectResultManager = new ProjectResultManager(DefaultFileNames.GetAnalysisModelDir(serviceInputParam.StructModelWorkingDirectory), (object path) => AnalysisModelK2.GetInstance(path.ToString()), solverResultManagerFactory.Create, structuralModel.AnalysisModelManagerData);
				serviceInputParam.ProjectResultManager = projectResultManager;
				// Only a model that already has an analysis descriptor gets its analysis model
				// loaded up front.
				if (structuralModel.AnalysisModelManagerData.Count > 0)
				{
					IAnalysisModelDescriptor descriptor = structuralModel.AnalysisModelManagerData.AnalysisModelDescriptorData;
					serviceInputParam.AnalysisModel = projectResultManager.GetAnalysisModel(descriptor);
				}
				// This runs before the validation service is built, because that service is given
				// serviceInputParam.CheckResultStorage.
				IdeaProjectTools.ValidateResultStorage(string.Empty, serviceInputParam);
				serviceInputParam.ResultValidationService = new ResultValidationService(structuralModel, projectResultManager, serviceInputParam.CheckResultStorage);
				// Project temp set-up needs both the application config and the project info; if
				// either is missing, it is skipped.
				if (applicationConfig != null)
				{
					if (ideaProject.ProjectInfo != null)
					{
						ProjectsDirectoryStructureHelper.InitProjectTemp(ideaProject.ProjectLocation, applicationConfig, ideaProject.ProjectInfo);
					}
				}
				// The finally block runs after this return, so the model is committed before the
				// caller receives the project.
				return ideaProject;
			}
			finally
			{
				structuralModel.Commit();
				structuralModel.ContainerStorage.EndTransaction();
			}
		}

		public IIdeaProject OpenFromDir(string projectDir, ILibEntityRepository libEntityRepository)
		{
			ideaLogger.LogDebug("OpenFromDir() started.");
			IdeaProject ideaProject = new IdeaProject(mprl);
			ideaProject.OpenProjectFromDir(projectDir, libEntityRepository);
			// This is set after opening because only OpenProjectFromDir's stream and file branches
			// clear the flag. Its fallback branch keeps the constructor default of true.
			ideaProject.DeleteTempDirOnClose = false;
			return ideaProject;
		}

		public IIdeaProject OpenFromStream(string projectDir, ILibEntityRepository libEntityRepository, Stream structModelDb)
		{
			ideaLogger.LogDebug("OpenFromStream() started.");
			IdeaProject ideaProject = new IdeaProject(mprl);
			ideaProject.OpenProjectFromDir(projectDir, libEntityRepository, structModelDb);
			// The stream branch already clears the flag, so this repeats it for consistency with
			// OpenFromDir.
			ideaProject.DeleteTempDirOnClose = false;
			return ideaProject;
		}
	}
}
