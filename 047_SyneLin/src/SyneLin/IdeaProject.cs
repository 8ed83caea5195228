/*
 * Holds one open project: its service input (structural model, results, check results), its
 * location, project info and library repository. It also moves the project between a working
 * directory on disk and a packed project file. New, Open, ExtractProjectToDir, CreateFromStream
 * and OpenProjectFromDir each fill the service input through PastServiceInputData. IsFromIdeaFile,
 * set by the file-based paths, decides whether Save packs the working directory back into
 * projectPath. Close, also reached through Dispose, raises ProjectClosing, releases the
 * repository, model and stream, and may delete the temp directory.
 */
using AnalysisModel;
using GALVENO.ArchiveTools;
using CI.BasicTypes;
using CI.Common;
using CI.Common.Tools;
using CI.DataModel;
using GALVENO.Results;
using GALVENO.Services.CheckResults;
using GALVENO.Services.Common;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using SyneLin.MPRL;
using SyneLin.IdeaProject;
using PrideZa;
using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;
using System.IO;

namespace SyneLin.IdeaProject
{
	public class IdeaProject : IDisposable, IIdeaProject
	{
		public event EventHandler ProjectClosing;

		/// <summary>
		/// Trailing characters stripped from a project file name before it is used to name a
		/// working directory.
		/// </summary>
		private static readonly char[] CharsToTrim = new char[3] { ',', '.', ' ' };

		/// <summary>
		/// Starts true in the constructor; the branches of OpenProjectFromDir that open an existing
		/// model clear it.
		/// </summary>
		private bool deleteTempDir;

		private bool disposed;

		/// <summary>
		/// True only after Open, ExtractProjectToDir or SaveAs. It makes Save write the packed file
		/// and feeds the deletion flag passed to CloseOpenedProject.
		/// </summary>
		private bool isFromIdeaFile;

		private IMprlManager mprl;

		private string projectPath;

		private IServiceInputParam serviceInputParam;

		private static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("common.idearsideaproject.ideaproject");

		/// <summary>
		/// Static, so it applies to every project. When true, Save copies an existing project file
		/// to "&lt;path&gt;.backup" before overwriting it.
		/// </summary>
		public static bool CreateBackup { get; set; } = true;

		/// <summary>
		/// Parent of every working directory that CreateProjectWorkingDir makes. The static
		/// constructor sets a default under local application data, and SetMainProjectTempDir
		/// replaces it.
		/// </summary>
		public static string MainTempDirectory { get; set; }

		public bool DeleteTempDirOnClose
		{
			get
			{
				return deleteTempDir;
			}
			set
			{
				deleteTempDir = value;
			}
		}

		public bool IsFromIdeaFile
		{
			get
			{
				return isFromIdeaFile;
			}
			private set
			{
				isFromIdeaFile = value;
			}
		}

		public ILibEntityRepository LibraryEntityRepository { get; set; }

		public ProjectLocationInfo ProjectLocation { get; set; }

		public ProjectLocationInfo ProjectLocationInfo => ProjectLocation;

		public ProjectInfo ProjectInfo { get; set; }

		public ProjectInfo DesignCode => ProjectInfo;

		/// <summary>The factories the project makes its model items with (020's ConnectionReducer2).</summary>
		public FactoriesContainer FactoriesContainer { get; } = new FactoriesContainer();

		public string ProjectPath
		{
			get
			{
				return projectPath;
			}
			internal set
			{
				projectPath = value;
			}
		}

		public IServiceInputParam ServiceInputParam
		{
			get
			{
				return serviceInputParam;
			}
			set
			{
				serviceInputParam = value;
			}
		}

		/// <summary>
		/// The document (service input) that the project holds from now on.
		/// </summary>
		public void SetActiveDocument(IServiceInputParam document)
		{
			ServiceInputParam = document;
		}

		/// <summary>
		/// Set only when the model was opened from a stream; Close disposes it.
		/// </summary>
		public Stream StructModelStream { get; private set; } = null;

		/// <summary>
		/// Runs once, before the type is first used. A failure to create the directory is logged,
		/// not thrown, so the type stays usable.
		/// </summary>
		static IdeaProject()
		{
			MainTempDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Constants.SyneLinTempDirName, Constants.WsTempDirName);
			try
			{
				if (!Directory.Exists(MainTempDirectory))
				{
					ideaLogger.LogDebug("Directory doesn´t exist.", null);
					Directory.CreateDirectory(MainTempDirectory);
					ideaLogger.LogDebug("Directory was created: " + MainTempDirectory, null);
				}
			}
			catch (Exception e)
			{
				ideaLogger.LogError("Directory creation failed with error:", e, null);
			}
		}

		public IdeaProject(IMprlManager mprl)
		{
			this.mprl = mprl;
			deleteTempDir = true;
			IsFromIdeaFile = false;
		}

		public static void SetMainProjectTempDir(string mainProjectDir)
		{
			MainTempDirectory = mainProjectDir;
		}

		/// <summary>
		/// The order matters. Listeners get ProjectClosing while the project is still intact, then
		/// the repository is disposed, then the model is closed through CloseOpenedProject. With no
		/// service input, the method returns before the stream and the temp directory are handled.
		/// </summary>
		public void Close()
		{
			try
			{
				ideaLogger.LogDebug("Close() started.", null);
				ProjectClosing?.Invoke(this, null);
				if (LibraryEntityRepository != null)
				{
					ideaLogger.LogDebug("Close : Disposing LibraryEntityRepository", null);
					LibraryEntityRepository.Dispose();
					LibraryEntityRepository = null;
				}
				if (serviceInputParam == null)
				{
					return;
				}
				// The flag is true only for a project opened from a project file that still allows
				// temp deletion.
				IdeaProjectTools.CloseOpenedProject(serviceInputParam, IsFromIdeaFile && DeleteTempDirOnClose);
				serviceInputParam = null;
				if (StructModelStream != null)
				{
					ideaLogger.LogDebug("Close : disposing database stream", null);
					StructModelStream.Dispose();
					StructModelStream = null;
				}
				if (DeleteTempDirOnClose && ProjectLocation != null && !string.IsNullOrEmpty(ProjectLocation.TempDir))
				{
					// A failed delete is only logged, so Close still finishes.
					try
					{
						if (Directory.Exists(ProjectLocation.TempDir))
						{
							ideaLogger.LogDebug("Close : Deleting '" + ProjectLocation.TempDir + "'", null);
							DiskOperations.DeleteDirectory(ProjectLocation.TempDir);
						}
					}
					catch (Exception e)
					{
						ideaLogger.LogDebug("An attempt to delete directory failed with error:", e, null);
					}
				}
				ideaLogger.LogDebug("Close() succesfully ended.", null);
			}
			catch (Exception e2)
			{
				ideaLogger.LogError("Close() failed with error:", e2, null);
				throw;
			}
		}

		/// <summary>
		/// Commits every store of the project inside one write transaction on the model's container
		/// storage, in this order: validation service, structural model, each open analysis model,
		/// then check results. The transaction is ended in finally even on failure, and errors are
		/// logged and rethrown.
		/// </summary>
		public void CommitChanges()
		{
			ServiceInputParam?.StructuralModel?.ContainerStorage?.BeginTransaction(TransactionType.Write);
			try
			{
				ideaLogger.LogDebug("CommitChanges() started.", null);
				if (ServiceInputParam.ResultValidationService != null)
				{
					ServiceInputParam.ResultValidationService.CommitChanges();
				}
				if (ServiceInputParam != null && ServiceInputParam.StructuralModel != null)
				{
					ServiceInputParam.StructuralModel.Commit();
				}
				if (ServiceInputParam != null && ServiceInputParam.ProjectResultManager != null)
				{
					foreach (KeyValuePair<IAnalysisModelDescriptor, IAnalysisModel> openAnalysisModel in ServiceInputParam.ProjectResultManager.OpenAnalysisModels)
					{
						openAnalysisModel.Value?.Commit();
					}
				}
				if (ServiceInputParam != null && ServiceInputParam.CheckResultStorage != null)
				{
					ServiceInputParam.CheckResultStorage.Commit();
				}
				ideaLogger.LogDebug("CommitChanges() succesfully ended.", null);
			}
			catch (Exception e)
			{
				ideaLogger.LogError("CommitChanges() failed with error:", e, null);
				throw;
			}
			finally
			{
				ServiceInputParam?.StructuralModel?.ContainerStorage?.EndTransaction();
			}
		}

		/// <summary>
		/// The stream is copied to a uniquely named temporary file in the working directory, and
		/// extraction reads from that file path. The file is deleted in finally whether or not
		/// extraction succeeds. The result is not tied to any file: projectPath is emptied and
		/// IsFromIdeaFile cleared, so Save does not pack it.
		/// </summary>
		public void CreateFromStream(Stream projectStream, string projWorkingDir = null)
		{
			if (string.IsNullOrEmpty(projWorkingDir))
			{
				projWorkingDir = CreateProjectWorkingDir();
			}
			string text = Path.Combine(projWorkingDir, Guid.NewGuid().ToString() + "temp.idea");
			try
			{
				// CreateNew throws if the file already exists; the GUID prefix keeps the name
				// unique.
				using (FileStream destination = new FileStream(text, FileMode.CreateNew, FileAccess.Write))
				{
					projectStream.CopyTo(destination);
					destination.Close();
				}
				IdeaProjectTools.ExtractProjectToDir(text, projWorkingDir);
			}
			finally
			{
				File.Delete(text);
			}
			ServiceInputData source = new ServiceInputData
			{
				StructModelWorkingDirectory = projWorkingDir,
				ProjectName = Path.GetFileName(projectPath)
			};
			PastServiceInputData(source);
			projectPath = string.Empty;
			IsFromIdeaFile = false;
		}

		/// <summary>
		/// Unpacks a project file into a working directory without opening the model. The directory
		/// is named after the file when none is given. The project is marked as coming from that
		/// file, so Save packs back into it.
		/// </summary>
		public void ExtractProjectToDir(string projectPath, string projWorkingDir = null)
		{
			ideaLogger.LogDebug("ExtractProjectToDir() started.", null);
			if (string.IsNullOrEmpty(projWorkingDir))
			{
				projWorkingDir = CreateProjectWorkingDir(projectPath);
			}
			IdeaProjectTools.ExtractProjectToDir(projectPath, projWorkingDir);
			ServiceInputData source = new ServiceInputData
			{
				StructModelWorkingDirectory = projWorkingDir,
				ProjectName = Path.GetFileName(projectPath)
			};
			PastServiceInputData(source);
			this.projectPath = projectPath;
			IsFromIdeaFile = true;
			ideaLogger.LogDebug("ExtractProjectToDir() ended.", null);
		}

		/// <summary>
		/// Starts an empty project in the given directory, or in a new one, and returns that
		/// directory. A new directory is named after the current projectPath if set, otherwise by a
		/// GUID. projectPath is then cleared, so Save packs nothing.
		/// </summary>
		public string New(string projWorkingDir = null)
		{
			try
			{
				ideaLogger.LogDebug("New() started.", null);
				if (string.IsNullOrEmpty(projWorkingDir))
				{
					ideaLogger.LogDebug("Project working directory doesn´t exist.", null);
					projWorkingDir = CreateProjectWorkingDir(projectPath);
					ideaLogger.LogDebug("Project working directory was created: " + projWorkingDir, null);
				}
				ServiceInputData source = new ServiceInputData
				{
					StructModelWorkingDirectory = projWorkingDir
				};
				PastServiceInputData(source);
				projectPath = null;
				IsFromIdeaFile = false;
				ideaLogger.LogDebug("New() succesfully ended.", null);
				return projWorkingDir;
			}
			catch (Exception e)
			{
				ideaLogger.LogError("New() failed with error:", e, null);
				throw;
			}
		}

		/// <summary>
		/// Opens the model from a project file through IdeaProjectTools.OpenProject into a working
		/// directory. It records the file, so Save writes back to it.
		/// </summary>
		public IServiceInputParam Open(string projectPath, string projWorkingDir = null)
		{
			ideaLogger.LogDebug("Open() started.", null);
			if (string.IsNullOrEmpty(projWorkingDir))
			{
				ideaLogger.LogDebug("Project working directory doesn´t exist.", null);
				projWorkingDir = CreateProjectWorkingDir(projectPath);
				ideaLogger.LogDebug("Project working directory was created: " + projWorkingDir, null);
			}
			PastServiceInputData(IdeaProjectTools.OpenProject(projectPath, projWorkingDir, mprl));
			this.projectPath = projectPath;
			IsFromIdeaFile = true;
			ideaLogger.LogDebug("Open() succesfully ended.", null);
			return serviceInputParam;
		}

		/// <summary>
		/// Handles three cases. With a stream, the model is read from it and the stream is kept so
		/// Close can dispose it. With a model database file in the directory, the model is opened
		/// from there. Otherwise only a bare service input pointing at the directory is set, no
		/// repository is stored, and DeleteTempDirOnClose keeps its earlier value.
		/// </summary>
		public IServiceInputParam OpenProjectFromDir(string path, ILibEntityRepository libEntityRepository = null, Stream structModelDb = null)
		{
			ideaLogger.LogDebug("OpenProjectFromDir :  path = '" + path + "'", null);
			if (structModelDb != null)
			{
				ideaLogger.LogDebug("OpenProjectFromDir : opening structural model from a stream", null);
				PastServiceInputData(IdeaProjectTools.OpenProjectFromDir(path, mprl, libEntityRepository, structModelDb));
				StructModelStream = structModelDb;
				projectPath = path;
				DeleteTempDirOnClose = false;
				IsFromIdeaFile = false;
				LibraryEntityRepository = libEntityRepository;
				return serviceInputParam;
			}
			string text = Path.Combine(path, DefaultFileNames.StructModelDatabase);
			if (File.Exists(text))
			{
				ideaLogger.LogDebug("OpenProjectFromDir : Open existing file from path:" + text, null);
				PastServiceInputData(IdeaProjectTools.OpenProjectFromDir(path, mprl, libEntityRepository, null));
				projectPath = path;
				DeleteTempDirOnClose = false;
				IsFromIdeaFile = false;
				LibraryEntityRepository = libEntityRepository;
				return serviceInputParam;
			}
			ideaLogger.LogDebug("OpenProjectFromDir : project file doesn´t exist.", null);
			ServiceInputData source = new ServiceInputData
			{
				StructModelWorkingDirectory = path,
				ProjectName = Path.GetFileName(path)
			};
			PastServiceInputData(source);
			projectPath = string.Empty;
			IsFromIdeaFile = false;
			return serviceInputParam;
		}

		/// <summary>
		/// Commits all stores first, then saves the library repository. When a location exists, it
		/// also saves the settings (copied from temp) and the project info with a fresh UTC
		/// modified time. Only a project tied to a project file is then packed: the old file is
		/// backed up when CreateBackup is set, and the whole working directory is compressed over
		/// projectPath in 7z format.
		/// </summary>
		public void Save()
		{
			ideaLogger.LogDebug("Save : started.", null);
			CommitChanges();
			if (LibraryEntityRepository != null)
			{
				LibraryEntityRepository.Save();
				ideaLogger.LogDebug("Save : Shared repository of library entities was saved.", null);
			}
			if (ProjectLocation != null)
			{
				SaveSettings();
				SaveProjectInfo();
				ideaLogger.LogDebug("Save : Settings and project info was saved.", null);
			}
			if (!IsFromIdeaFile)
			{
				ideaLogger.LogDebug("Project is not from idea file - nothing to save", null);
				return;
			}
			if (CreateBackup && File.Exists(projectPath))
			{
				string text = $"{projectPath}.backup";
				File.Copy(projectPath, text, overwrite: true);
				ideaLogger.LogDebug("Save : Backup file was created: " + text, null);
			}
			ProjectCompressor projectCompressor = new ProjectCompressor();
			projectCompressor.Compress(ServiceInputParam.StructModelWorkingDirectory, projectPath, "-t7z", false);
			ideaLogger.LogDebug("Save : All files were packed to:" + projectPath, null);
		}

		/// <summary>
		/// Points the project at the new file and marks it as file-based before Save, so the pack
		/// goes there. The project name is updated only after Save returns.
		/// </summary>
		public void SaveAs(string fileName)
		{
			ideaLogger.LogDebug("SaveAs : file '" + fileName + "'...", null);
			projectPath = fileName;
			IsFromIdeaFile = true;
			Save();
			ServiceInputParam.ProjectName = Path.GetFileName(fileName);
			ideaLogger.LogDebug("SaveAs : file '" + fileName + "' succeeded.", null);
		}

		/// <summary>
		/// The first call stores the source object itself. Later calls copy into the existing
		/// ServiceInputData, so anyone holding that reference sees the new data. A current value of
		/// some other IServiceInputParam type is replaced outright.
		/// </summary>
		private void PastServiceInputData(IServiceInputParam source)
		{
			ServiceInputData serviceInputData = serviceInputParam as ServiceInputData;
			if (serviceInputData == null)
			{
				serviceInputParam = source;
			}
			else
			{
				ServiceInputData.Copy(source, serviceInputData);
			}
		}

		private void SaveProjectInfo()
		{
			if (ProjectInfo != null)
			{
				ProjectInfo.Modified = DateTime.UtcNow;
				ProjectInfoTools.Save(ProjectInfo, ProjectLocation);
			}
		}

		private void SaveSettings()
		{
			IdeaProjectTools.CopySettings(CopyDirection.FromTemp, ProjectLocation);
		}

		public void Dispose()
		{
			Dispose(disposing: true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Without a file, the directory name is a GUID. With one, it is the file name without its
		/// extension, trailing commas, dots and spaces removed, plus an underscore and the last 12
		/// hex digits of a GUID. For example, "Frame 1..idea" becomes "Frame 1" followed by "_" and
		/// those 12 digits.
		/// </summary>
		private static string CreateProjectWorkingDir(string projectFile = null)
		{
			ideaLogger.LogDebug("CreateProjectWorkingDir() started.", null);
			string path;
			if (string.IsNullOrEmpty(projectFile))
			{
				path = Guid.NewGuid().ToString();
			}
			else
			{
				string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(projectFile);
				string arg = fileNameWithoutExtension.TrimEnd(CharsToTrim);
				path = $"{arg}_{Guid.NewGuid().ToString().Substring(24)}";
			}
			string text = Path.Combine(MainTempDirectory, path);
			Directory.CreateDirectory(text);
			ideaLogger.LogDebug("Directory was created:" + text, null);
			ideaLogger.LogDebug("CreateProjectWorkingDir() succesfully ended.", null);
			return text;
		}

		/// <summary>
		/// Close runs at most once, and only through Dispose(); later calls just keep disposed set.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!disposed && disposing)
			{
				Close();
			}
			disposed = true;
		}

		/// <summary>
		/// Replaces this project's analysis results with those of the source project, and throws if
		/// the source has no result folder. It closes the result manager and clears the check
		/// results, plus both projects' dangerous-combination and user-defined internal-force
		/// providers. It then makes sure a descriptor exists, copied from the source when there is
		/// none, deletes the target result folder and copies in the source folder's contents.
		/// </summary>
		public void UpdateResult(IServiceInputParam sourceProj)
		{
			string relativePath = sourceProj.StructuralModel.AnalysisModelManagerData.AnalysisModelDescriptorData.RelativePath;
			string sourceDirectory = Path.Combine(sourceProj.StructModelWorkingDirectory, DefaultFileNames.AnalysisModelDirectory, relativePath);
			if (!Directory.Exists(sourceDirectory))
			{
				throw new InvalidOperationException("Missing results for source project");
			}
			if (ServiceInputParam.ProjectResultManager != null)
			{
				ServiceInputParam.ProjectResultManager.Close();
			}
			if (ServiceInputParam.CheckResultStorage != null)
			{
				ServiceInputParam.CheckResultStorage.Clear();
			}
			ServiceInputParam.StructuralModel.GetDangerousCombiProvider().Clear();
			sourceProj.StructuralModel.GetDangerousCombiProvider().Clear();
			ServiceInputParam.StructuralModel.GetUserDefinedInternalForcesProvider().Clear();
			sourceProj.StructuralModel.GetUserDefinedInternalForcesProvider().Clear();
			IAnalysisModelManager analysisModelManagerData = ServiceInputParam.StructuralModel.AnalysisModelManagerData;
			if (analysisModelManagerData.Count == 0)
			{
				IAnalysisModelDescriptor analysisModelDescriptor = ServiceInputParam.StructuralModel.StructureItemFactory.CreateAnalysisModelDescriptor();
				analysisModelDescriptor.CopyProperties(sourceProj.StructuralModel.AnalysisModelManagerData.AnalysisModelDescriptorData);
				analysisModelManagerData.AddDescriptor(analysisModelDescriptor);
				ServiceInputParam.StructuralModel.Commit();
			}
			IAnalysisModelDescriptor analysisModelDescriptorData = ServiceInputParam.StructuralModel.AnalysisModelManagerData.AnalysisModelDescriptorData;
			string targetDirectory = Path.Combine(ServiceInputParam.StructModelWorkingDirectory, DefaultFileNames.AnalysisModelDirectory, analysisModelDescriptorData.RelativePath);
			if (Directory.Exists(targetDirectory))
			{
				Directory.Delete(targetDirectory, recursive: true);
			}
			// When the relative paths differ, the descriptor takes the source's properties, so the
			// copied folder lands where the descriptor now points. The old folder was already
			// deleted above.
			if (!string.Equals(relativePath, analysisModelDescriptorData.RelativePath))
			{
				analysisModelDescriptorData.CopyProperties(sourceProj.StructuralModel.AnalysisModelManagerData.AnalysisModelDescriptorData);
				targetDirectory = Path.Combine(ServiceInputParam.StructModelWorkingDirectory, DefaultFileNames.AnalysisModelDirectory, analysisModelDescriptorData.RelativePath);
				ServiceInputParam.StructuralModel.Commit();
			}
			FilePathHelper.CopyFolder(sourceDirectory, targetDirectory, copyDir: false);
		}

		/// <summary>
		/// The storage is closed before its directory is deleted, then dropped, so no closed
		/// storage stays referenced.
		/// </summary>
		public void DeleteCheckResults()
		{
			if (ServiceInputParam.CheckResultStorage != null)
			{
				ServiceInputParam.CheckResultStorage.Close();
			}
			string checkResultsDirectory = DefaultFileNames.GetCheckResultsDirectory(ServiceInputParam.StructModelWorkingDirectory);
			if (Directory.Exists(checkResultsDirectory))
			{
				Directory.Delete(checkResultsDirectory, recursive: true);
			}
			ServiceInputParam.CheckResultStorage = null;
		}

		public string ProjectFolder => ProjectLocation?.Root;

		public string NetworkId => ProjectLocation?.TempDir;

		/// <summary>
		/// Builds a new settings object on each read, or returns null when there is no project
		/// info.
		/// </summary>
		public PrideZa.Store.IProjectSettingsCBT Settings => ProjectInfo == null ? null : new PrideZa.Store.ProjectSettingsCBT
		{
			CountryCode = ProjectInfo.DesignCode,
			DesignSubcode = ProjectInfo.DesignSubcode,
			ProjectPath = ProjectFolder,
		};

		public IServiceInputParam ProjectData => ServiceInputParam;
	}
}
