/*
 * Imports a structural model into a connection project file and then opens that file in a separate
 * viewer program. Each entry point builds a BIMWizardVM and a BIMWizardController from a project,
 * a model generator or streams that hold an open model. It then builds the structural model and
 * either shows the wizard window with a completion object as callback or runs the same steps
 * straight through. Results pass through ProcessConnections, UpdateExistingProject and
 * WriteModelFile. When an existing project file is opened it is updated in place and saved;
 * otherwise the old file is deleted and newly generated bytes are written. The nested context and
 * handler classes carry settings, the project and the result path into the wizard callbacks.
 * Callers read that path back once the window's Show call returns.
 */
using GALVENO;
using CI.Common;
using CI.DataModel;
using GALVENO.Services.Common;
using GALVENO.StructModel;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using SyneLin;
using SyneLin.Controls;
using SyneLin.IdeaProject;
using SyneLin.MPRL;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Result;
using SyneLin.StucturalModelFromOpenModel;
using SyneLin.Wizard;
using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using Unity;

namespace App
{
	internal static partial class BimImportService
	{
		/// <summary>
		/// Shared by WriteModelFile and both viewer launchers for their progress and error
		/// messages; launch and write failures are logged here instead of being thrown.
		/// </summary>
		private static readonly IIdeaLogger s_logger = IdeaLoggerFactory.CreateLogger("BIMLinkOut", default(LoggerCreationOptions));

		/// <summary>
		/// Starts the interactive wizard on a model produced by the generator created from the
		/// loaded assembly. The project file name is read from importSetting, or from the default
		/// settings when importSetting is null.
		/// </summary>
		internal static void RunWizardImport(
			Action<IIOMSettings, IDEAProgress> ActionProgress,
			IdeaConImportSettings importSetting,
			IDEAProgress IdeaProgress)
		{
			if (importSetting != null)
			{
				string iomModelVersionInfo = IdeaXmlFeaturesSupport.GetModelVersionInfoForFeauture(importSetting);
			}
			// The generator type is created by reflection from an assembly whose name comes from
			// the string table, with case-insensitive type lookup. If the type is not found,
			// CreateInstance returns null and the cast passes that null on to the view model.
			IStructModelGenerator modelGenerator = (IStructModelGenerator)Assembly.Load(StringTable.GetString(2512)).CreateInstance("SyneLin.BimToConnections.Service.AModelGenerator", true);
			BIMWizardVM vm = null;
			string saveTo = null;
			// The caller's settings are used when given; otherwise a fresh default instance
			// supplies the target project file name. A second default instance is built below for
			// the import settings themselves.
			saveTo = (importSetting ?? IdeaConImportSettings.DefaultNewFromXmlMasterFeaturesAllMembers()).StructProjectFileName;
			vm = new BIMWizardVM(null, null, 0, modelGenerator, null);
			vm.Workbench.NewProjectFileName = saveTo;
			IdeaConImportSettings setting;
			if (importSetting != null)
				setting = importSetting;
			else
				setting = IdeaConImportSettings.DefaultNewFromXmlMasterFeaturesAllMembers();

			// The delegate is bound to ActionProgress.Invoke, so ActionProgress must not be null
			// here; the wizard calls it to build the model with the settings and progress it
			// supplies.
			BIMWizardVM.CreateIOM createIOM = new BIMWizardVM.CreateIOM(ActionProgress.Invoke);
			var type = IDEAStructureType.typeAll;

			// The member import settings must be on the view model before the controller is built
			// from it. The country code is applied only after the controller is attached as
			// vm.Wizard.
			vm.ConImportSettings = setting.ToOMIdeaSMemberImportSetting();
			var wizard = new BIMWizardController(vm, type, null, createIOM);
			vm.Wizard = wizard;
			vm.ModifyMemberCountry(ImportSettingsHelper.GetCountryCode(setting, null));
			ProgramInfoGeneratorAccess.GetContainer().Resolve<IMprlManager>();
			// RunWizard drives the whole wizard on the workbench; the view model is disposed right
			// after it returns, so nothing may use vm afterwards.
			vm.Wizard.RunWizard(vm.Workbench, IdeaProgress);
			vm.Dispose();
		}

		/// <summary>
		/// Imports the given project into a connection file, either through the wizard window or
		/// directly. On entry retFileName is the target path; on exit it holds the written or
		/// updated file, or null when nothing was produced. A positive memberId restricts the
		/// output to that one member.
		/// </summary>
		internal static void ImportModelToProject(
			Action<IIOMSettings, IDEAProgress> ActionProgress,
			IdeaConImportSettings importSetting,
			IDEAProgress IdeaProgress,
			IIdeaProject ideaProj,
			int memberId,
			ref string retFileName)
		{
			// The handler object carries state into OnWizardCompleted. Its resultPath, settings,
			// importSettings, project and wizardVm must all be filled before the wizard window is
			// shown.
			var handler = new WizardCompletionHandler();
			handler.settings = importSetting;
			string iomModelVersionInfo = null;
			if (handler.settings != null)
			{
				iomModelVersionInfo = IdeaXmlFeaturesSupport.GetModelVersionInfoForFeauture(handler.settings);
			}
			// Prints the version info, or an empty line when no settings were given.
			Console.WriteLine(iomModelVersionInfo);
			var modelGenerator = new IDEAOpenFormatModelGenerator(new ModelGeneratorSettings());
			handler.resultPath = retFileName;
			handler.wizardVm = new BIMWizardVM(null, ideaProj, 0, modelGenerator, null);
			handler.wizardVm.Workbench.NewProjectFileName = handler.resultPath;
			handler.wizardVm.IsInteractive = false;
			List<int> memberIds = null;
			// Zero or a negative memberId leaves memberIds null, and that null is passed on to the
			// writers unchanged.
			if (memberId > 0)
			{
				memberIds = new List<int> { memberId };
			}

			try
			{
				// handler.settings keeps the caller's value, which may be null, while
				// handler.importSettings always gets a value. The callback reads ImportDesignLoad
				// from settings, and the viewer launch below also receives settings.
				if (handler.settings != null)
					handler.importSettings = handler.settings;
				else
					handler.importSettings = IdeaConImportSettings.DefaultNewFromXmlMasterFeaturesAllMembers();

				if (handler.importSettings.UseWizard)
				{
					var createIOM = new BIMWizardVM.CreateIOM(ActionProgress.Invoke);
					var type = IDEAStructureType.typeAll;
					// Without a progress object only one-dimensional members are requested; with
					// one, all structure types are.
					if (IdeaProgress == null)
					{
						type = IDEAStructureType.type1D;
					}
					handler.wizardVm.ConImportSettings = handler.importSettings.ToOMIdeaSMemberImportSetting();
					var wizard = new BIMWizardController(handler.wizardVm, type, modelGenerator, createIOM);
					handler.wizardVm.Wizard = wizard;
					handler.wizardVm.ModifyMemberCountry(ImportSettingsHelper.GetCountryCode(handler.importSettings, null));
					IntPtr handle = IntPtr.Zero;
					IMprlManager mprlManager = ProgramInfoGeneratorAccess.GetContainer().Resolve<IMprlManager>();
					// The structural model is built and members are loaded before the window opens
					// only when progress reporting is available; otherwise this is left to the
					// wizard itself.
					if (IdeaProgress != null)
					{
						wizard.CreateStructuralModel(IdeaProgress);
						handler.wizardVm.LoadMembers();
					}
					// The project that the callback may open and save is created here and disposed
					// in the finally block once Show returns. The callback can use it only until
					// then.
					handler.project = new IdeaProject(mprlManager);
					try
					{
						// A zero handle is passed as the window owner. The completion callback
						// writes its outcome into handler.resultPath.
						wizard.CreateWizardWindow(handle, new Action<WizardArgs>(handler.OnWizardCompleted)).Show(false, false, false);
					}
					finally
					{
						if (handler.project != null)
						{
							handler.project.Dispose();
						}
					}
				}
				else
				{
					// Non-interactive path: the wizard steps run in code, in the fixed order build
					// model, load members, finish. The project below receives an existing file if
					// one is reused.
					IMprlManager mprlManager = ProgramInfoGeneratorAccess.GetContainer().Resolve<IMprlManager>();
					bool projectOpened = false;
					IdeaProject project = new IdeaProject(mprlManager);
					try
					{
						var createIOM = new BIMWizardVM.CreateIOM(ActionProgress.Invoke);
						var type = IDEAStructureType.type1D;
						var wizard = new BIMWizardController(handler.wizardVm, type, modelGenerator, createIOM);
						handler.wizardVm.Wizard = wizard;
						handler.wizardVm.ModifyMemberCountry(ImportSettingsHelper.GetCountryCode(handler.importSettings, null));
						wizard.CreateStructuralModel(null);
						handler.wizardVm.LoadMembers();
						wizard.FinishWizard();
						// Checks the lines that the wizard created against the import settings.
						// The view model must be a BIMWizardVMConnection for CreatedLines to be
						// read.
						handler.importSettings.CheckCreatedLines((handler.wizardVm as BIMWizardVMConnection).CreatedLines);
						// Load cases are recalculated and the model updated before results are
						// looked up, so the data is current when it is saved.
						handler.wizardVm.Base.resultStructure.Model.Loading.Recalculate();
						handler.wizardVm.Base.resultStructure.Model.Update();
						// When no results are loaded, the first linear single-step analysis model
						// is located. Its result file is read from the analysis model directory
						// inside the project directory.
						if (handler.wizardVm.Base.resultStructure.Results == null)
						{
							IAnalysisModelDescriptor analysisModelDescriptor = handler.wizardVm.Base.resultStructure.Model.AnalysisModels.GetModels(AnalysisType.LinearSingleStep).FirstOrDefault();
							string analysisModelFile = Path.Combine(handler.wizardVm.Base.resultStructure.ProjectDirectory, DefaultFileNames.AnalysisModelDirectory, analysisModelDescriptor.FileName);
							handler.wizardVm.Base.resultStructure.Analysis.GetSolverResultManager(analysisModelDescriptor);
							handler.wizardVm.Base.resultStructure.LoadAnalysisResultsFrom(new FileInfo(analysisModelFile));
						}
						// An existing target file is reopened for an in-place update only when the
						// view model does not ask to overwrite it. In every other case the file is
						// regenerated below.
						if (File.Exists(handler.wizardVm.Workbench.NewProjectFileName))
						{
							if (!handler.wizardVm.OverwriteExisting)
							{
								project.Open(handler.wizardVm.Workbench.NewProjectFileName, null);
								projectOpened = true;
							}
						}
						// The default envelope result class is switched off when design loads are
						// imported, and on otherwise. Update commits the flag to the model.
						IResultClass resultClass = ResultClassUtilities.GetResultClasses(handler.wizardVm.Base.resultStructure.Model, TypeResultsClass.Envelope).DefaultResultClass;
						if (resultClass != null)
						{
							// The flag is read from importSettings, which was defaulted above
							// when no setting was given.
							resultClass.IsActive = !handler.importSettings.ImportDesignLoad;
							resultClass.Update();
						}
						// Regenerate from scratch: the old project file and its companion file,
						// whose name adds a suffix to the project name, are removed. The removal
						// is needed because WriteModelFile creates its file with CreateNew.
						if (!projectOpened)
						{
							if (File.Exists(handler.wizardVm.Workbench.NewProjectFileName))
							{
								File.Delete(handler.wizardVm.Workbench.NewProjectFileName);
								if (File.Exists(string.Concat(handler.wizardVm.Workbench.NewProjectFileName, StringTable.GetString(1594))))
								{
									File.Delete(string.Concat(handler.wizardVm.Workbench.NewProjectFileName, StringTable.GetString(1594)));
								}
							}
							handler.resultPath = WriteModelFile(handler.wizardVm.Base.resultStructure, handler.importSettings, handler.wizardVm.Workbench.NewProjectFileName, memberIds, null, null);
						}
						else
						{
							// UpdateExistingProject reports failure through its return value and
							// status. A false result with status 0 falls back to deleting and
							// rewriting the file. A false result with any other status gives no
							// result path.
							int status = 0;
							handler.resultPath = handler.wizardVm.Workbench.NewProjectFileName;
							if (!UpdateExistingProject(handler.wizardVm.Base.resultStructure, handler.importSettings, project, handler.resultPath, memberIds, ref status))
							{
								if (status == 0)
								{
									if (File.Exists(handler.resultPath))
									{
										File.Delete(handler.resultPath);
									}
									handler.resultPath = WriteModelFile(handler.wizardVm.Base.resultStructure, handler.importSettings, handler.resultPath, memberIds, null, null);
								}
								else
								{
									handler.resultPath = null;
								}
							}
							else
							{
								// After a successful in-place update the companion file is removed
								// and the opened project is saved over the original path.
								if (File.Exists(string.Concat(handler.wizardVm.Workbench.NewProjectFileName, StringTable.GetString(1594))))
								{
									File.Delete(string.Concat(handler.wizardVm.Workbench.NewProjectFileName, StringTable.GetString(1594)));
								}
								project.Save();
							}
						}
						if (project != null)
						{
							// The project is closed here on success; the finally block below
							// disposes it whether or not an exception occurred.
							project.Close();
						}
					}
					finally
					{
						if (project != null)
						{
							project.Dispose();
						}
					}
				}
			}
			finally
			{
				// The defaulted importSettings decides here; the wizard view model is disposed
				// only when the result will be opened in the viewer.
				if (handler.importSettings != null && handler.importSettings.OpenInApplication)
				{
					handler.wizardVm.Dispose();
				}
			}

			// The viewer receives the caller's original settings, which may be null. With null
			// settings the launcher waits until the viewer exits.
			if (!string.IsNullOrEmpty(handler.resultPath))
			{
				if (handler.importSettings.OpenInApplication)
				{
					LaunchViewerForFile(handler.resultPath, handler.settings, null);
				}
			}
			// Hands the result back to the caller. Null means the update failed with a nonzero
			// status, writing failed, or the wizard callback did not produce a file.
			retFileName = handler.resultPath;
		}

		/// <summary>
		/// Imports an open model supplied as streams and returns the path of the written or updated
		/// connection file, or null or empty when none was produced. filestream is required.
		/// forcestream carries results, resultStream is kept as raw bytes, and actionStream holds
		/// an existing project file to update. When needDispose is set, all four streams are closed
		/// once read.
		/// </summary>
		internal static string ImportFromStreams(
			Stream filestream,
			Stream forcestream,
			Stream actionStream,
			Stream resultStream,
			IdeaConImportSettings importSetting,
			bool needDispose)
		{
			// The context carries every value that the wizard completion callback needs, because
			// that callback runs later and cannot see these locals.
			var context = new ModelImportContext();
			context.importSettings = importSetting;
			string iomModelVersionInfo = null;
			if (context.importSettings != null)
			{
				iomModelVersionInfo = IdeaXmlFeaturesSupport.GetModelVersionInfoForFeauture(context.importSettings);
			}
			Console.WriteLine(iomModelVersionInfo);
			IMprlManager mprlManager = ProgramInfoGeneratorAccess.GetContainer().Resolve<IMprlManager>();
			context.usedFallback = false;
			// The default file name is built from a prefix, the first eight characters of a new
			// GUID and a suffix; for a GUID starting "3f2a9c1e-" the middle part is "3f2a9c1e". A
			// non-empty StructProjectFileName replaces it.
			string fileName = string.Concat(StringTable.GetString(2708), Guid.NewGuid().ToString().Substring(0, 8), StringTable.GetString(2733));
			if (context.importSettings != null)
			{
				if (!string.IsNullOrEmpty(context.importSettings.StructProjectFileName))
				{
					fileName = context.importSettings.StructProjectFileName;
				}
			}
			context.resultPath = Path.Combine(PrideZa.BIMLink.BIMLinkIDEA.WorkingDirectory, fileName);
			// With no action stream, an existing file at StructProjectFileName is used as the
			// target itself. usedFallback is set, so that file is updated in place instead of
			// overwritten.
			if (actionStream == null && context.importSettings != null)
			{
				if (!string.IsNullOrEmpty(context.importSettings.StructProjectFileName))
				{
					if (File.Exists(context.importSettings.StructProjectFileName))
					{
						context.resultPath = context.importSettings.StructProjectFileName;
						context.usedFallback = true;
					}
				}
			}
			context.openModel = null;
			// Two projects are in play. context.project holds the existing file to be updated and
			// lives until the outer finally block; the one in the using block holds the new
			// document.
			context.project = new IdeaProject(mprlManager);
			try
			{
				using (IdeaProject project = new IdeaProject(mprlManager))
				{
					OpenModelResult openModelResult = null;
					context.fileBytes = null;
					try
					{
						// Results in forcestream are optional; without them openModelResult stays
						// null and the document is built from the model alone.
						context.openModel = UasStructureInfo.ReadOpenModelFromStream(filestream);
						if (forcestream != null)
						{
							openModelResult = OpenModelResult.Get(forcestream);
						}
						if (resultStream != null)
						{
							using (MemoryStream ms = new MemoryStream())
							{
								resultStream.CopyTo(ms);
								context.fileBytes = ms.ToArray();
							}
						}
						// The action stream is written to disk only when no project file name was
						// given. FileMode.CreateNew throws if a file with the generated name
						// already exists. The written file is then opened and handled as an
						// update.
						if (actionStream != null && (context.importSettings == null || string.IsNullOrEmpty(context.importSettings.StructProjectFileName)))
						{
							using (FileStream fs = new FileStream(context.resultPath, FileMode.CreateNew, FileAccess.Write))
							{
								actionStream.CopyTo(fs);
								fs.Close();
							}
							context.project.Open(context.resultPath, null);
							context.usedFallback = true;
						}
						else if (context.usedFallback)
						{
							context.project.Open(context.resultPath, null);
						}
					}
					finally
					{
						// The finally block closes the streams even when reading fails, but only
						// if the caller handed over ownership through needDispose.
						if (needDispose)
						{
							if (filestream != null)
							{
								filestream.Close();
							}
							if (forcestream != null)
							{
								forcestream.Close();
							}
							if (resultStream != null)
							{
								resultStream.Close();
							}
							if (actionStream != null)
							{
								actionStream.Close();
							}
						}
					}

					// The document is built before importSettings is defaulted, so a null setting
					// reaches CreateDocument unchanged.
					context.inputParam = DocumentFactory.CreateDocument(mprlManager, project, context.openModel, openModelResult, context.importSettings);
					project.SetActiveDocument(context.inputParam);
					// importSettings was treated as optional above, so defaults are used from
					// here on when none was given.
					if (context.importSettings == null)
						context.importSettings = IdeaConImportSettings.DefaultNewFromXmlMasterFeaturesAllMembers();
					// The structure type is chosen in steps, and later steps win: 1D by default,
					// all types when a project file name is set, connections when ImportDetail is
					// set. ImportDetail with a file name gives typeConnection.
					if (context.importSettings.UseWizard)
					{
						context.wizardVm = new BIMWizardVM(null, null, 0, null, context.importSettings.StructProjectFileName);
						var type = IDEAStructureType.type1D;
						if (context.importSettings != null)
						{
							if (!string.IsNullOrEmpty(context.importSettings.StructProjectFileName))
							{
								type = IDEAStructureType.typeAll;
							}
						}
						if (context.importSettings.ImportDetail)
						{
							type = IDEAStructureType.typeConnection;
						}
						context.wizardVm.ConImportSettings = context.importSettings.ToOMIdeaSMemberImportSetting();
						var wizard = new BIMWizardController(context.wizardVm, type, null, null);
						context.wizardVm.Wizard = wizard;
						IntPtr handle = IntPtr.Zero;
						context.wizardVm.ModifyMemberCountry(ImportSettingsHelper.GetCountryCode(context.importSettings, null));
						// Members are loaded from the attached project before the window opens.
						// OnModelWizardCompleted then writes context.resultPath, using
						// string.Empty when the wizard is cancelled.
						context.wizardVm.AttachProject(project);
						context.wizardVm.LoadMembers();
						wizard.CreateWizardWindow(handle, new Action<WizardArgs>(context.OnModelWizardCompleted)).Show(false, false, false);
					}
					else
					{
						// Non-interactive path: the view model is built straight from the
						// document, and the wizard steps run in order before the state is saved.
						var vm = new BIMWizardVM(context.inputParam, null, 0, null, null);
						var type = IDEAStructureType.type1D;
						if (context.importSettings.ImportDetail)
						{
							type = IDEAStructureType.typeConnection;
						}
						var wizard = new BIMWizardController(vm, type, null, null);
						vm.Wizard = wizard;
						vm.ModifyMemberCountry(ImportSettingsHelper.GetCountryCode(context.importSettings, null));
						wizard.CreateStructuralModel(null);
						vm.LoadMembers();
						wizard.FinishWizard();
						SaveWizardState(context.inputParam, vm);
						IResultClass resultClass = ResultClassUtilities.GetResultClasses(vm.Base.resultStructure.Model, TypeResultsClass.Envelope).DefaultResultClass;
						if (resultClass != null)
						{
							resultClass.IsActive = !context.importSettings.ImportDesignLoad;
							resultClass.Update();
						}
						// A fresh target file is deleted and rewritten with the raw result bytes
						// and the open model. A reused file is updated in place, with the same
						// rewrite-or-null rule on failure as in the other import paths.
						if (!context.usedFallback)
						{
							if (File.Exists(context.resultPath))
							{
								File.Delete(context.resultPath);
							}
							context.resultPath = WriteModelFile(context.inputParam, context.importSettings, context.resultPath, null, context.fileBytes, context.openModel);
						}
						else
						{
							int status = 0;
							if (!UpdateExistingProject(context.inputParam, context.importSettings, context.project, context.resultPath, null, ref status))
							{
								if (status == 0)
								{
									if (File.Exists(context.resultPath))
									{
										File.Delete(context.resultPath);
									}
									context.resultPath = WriteModelFile(context.inputParam, context.importSettings, context.resultPath, null, context.fileBytes, context.openModel);
								}
								else
								{
									context.resultPath = null;
								}
							}
							else
							{
								context.project.Save();
							}
						}
					}
				}

				// Both null and empty paths skip the viewer. An empty path comes from a cancelled
				// wizard and is still returned to the caller.
				if (!string.IsNullOrEmpty(context.resultPath))
				{
					LaunchViewerForFile(context.resultPath, context.importSettings, null);
				}
			}
			finally
			{
				// context.project is disposed on every exit, including exceptions thrown while
				// reading the streams.
				if (context.project != null)
				{
					context.project.Dispose();
				}
			}
			return context.resultPath;
		}

		/// <summary>
		/// Generates the connection file bytes and writes them to resultPath, creating a name in
		/// the working directory when resultPath is null. Returns the written path, or null when
		/// generation returns nothing or anything throws. The exception is logged, not rethrown.
		/// </summary>
		internal static string WriteModelFile(
			IServiceInputParam inputParam,
			IdeaConImportSettings importSettings,
			string resultPath,
			List<int> memberIds,
			byte[] fileBytes,
			SyneLin.OpenModel.OpenModel openModel)
		{
			try
			{
				byte[] content = ConnectionProjectGenerator.Generate(inputParam, importSettings, memberIds, fileBytes, openModel, null);
				if (content == null)
				{
					return null;
				}
				if (resultPath == null)
				{
					string fileName = string.Concat(StringTable.GetString(2708), Guid.NewGuid().ToString().Substring(0, 8), StringTable.GetString(2733));
					resultPath = Path.Combine(PrideZa.BIMLink.BIMLinkIDEA.WorkingDirectory, fileName);
				}
				// CreateNew fails if the file already exists, which is why callers delete an old
				// file first. That failure is caught below and turned into a null result.
				using (FileStream fs = new FileStream(resultPath, FileMode.CreateNew, FileAccess.Write))
				{
					fs.Write(content, 0, content.Length);
					fs.Close();
				}
				s_logger.LogInformation(string.Concat(StringTable.GetString(2750), resultPath, StringTable.GetString(2785)));
				return resultPath;
			}
			catch (Exception ex)
			{
				s_logger.LogError(StringTable.GetString(2788), ex);
				return null;
			}
		}

		/// <summary>
		/// Imports a single part, whose index is used both as the view model's part index and as
		/// the only member id passed to the writer. Nothing is written when the settings disable
		/// the wizard; retFileName then comes back null.
		/// </summary>
		internal static void ImportModelPart(
			IdeaConImportSettings importSetting,
			IDEAProgress IdeaProgress,
			IIdeaProject ideaProj,
			int partIndex,
			ref string retFileName)
		{
			var context = new PartImportContext();
			context.partIndex = partIndex;
			string iomModelVersionInfo = null;
			if (importSetting != null)
			{
				iomModelVersionInfo = IdeaXmlFeaturesSupport.GetModelVersionInfoForFeauture(importSetting);
			}
			Console.WriteLine(iomModelVersionInfo);
			// Same reflective generator creation as in RunWizardImport; a missing type gives a
			// null generator.
			IStructModelGenerator modelGenerator = (IStructModelGenerator)Assembly.Load(StringTable.GetString(2512)).CreateInstance("SyneLin.BimToConnections.Service.AModelGenerator", true);
			context.resultPath = retFileName;
			context.wizardVm = new BIMWizardVM(null, ideaProj, context.partIndex, modelGenerator, null);
			context.wizardVm.Workbench.NewProjectFileName = context.resultPath;
			context.wizardVm.IsInteractive = false;
			if (importSetting != null)
				context.importSettings = importSetting;
			else
				context.importSettings = IdeaConImportSettings.DefaultNewFromXmlMasterFeaturesAllMembers();

			if (context.importSettings.UseWizard)
			{
				var type = IDEAStructureType.typeAll;
				context.wizardVm.ConImportSettings = context.importSettings.ToOMIdeaSMemberImportSetting();
				var wizard = new BIMWizardController(context.wizardVm, type, modelGenerator, null);
				context.wizardVm.Wizard = wizard;
				context.wizardVm.ModifyMemberCountry(ImportSettingsHelper.GetCountryCode(context.importSettings, null));
				IntPtr handle = IntPtr.Zero;
				IMprlManager mprlManager = ProgramInfoGeneratorAccess.GetContainer().Resolve<IMprlManager>();
				context.project = new IdeaProject(mprlManager);
				try
				{
					context.wizardVm.CreateStructuralModel(IdeaProgress);
					context.wizardVm.LoadMembers();
					// The path is cleared before the window opens, so only a path set by
					// OnPartWizardCompleted counts. If the wizard is cancelled the path stays
					// null.
					context.resultPath = null;
					if (context.importSettings.UseWizard)
					{
						// Unlike the other windows, this one is shown with the third flag set.
						context.wizardVm.CreateWizardWindow(handle, new Action<WizardArgs>(context.OnPartWizardCompleted)).Show(false, false, true);
					}
					else
					{
						var memberIds = new List<int> { context.partIndex };
						context.wizardVm.Base.Refresh();
						context.resultPath = ProcessConnections(context.wizardVm, context.importSettings, context.project, memberIds);
					}
				}
				finally
				{
					if (context.project != null)
					{
						context.project.Dispose();
					}
				}
			}
			else
			{
				context.resultPath = null;
			}

			if (!string.IsNullOrEmpty(context.resultPath))
			{
				// The defaulted settings decide whether the result is opened.
				if (context.importSettings.OpenInApplication)
				{
					// Before the viewer opens, the source project is marked unmodified and
					// unloaded.
					if (ideaProj != null)
					{
						ideaProj.SetModified(false);
						ideaProj.Unload();
					}
					LaunchViewerForFile(context.resultPath, importSetting, null);
				}
			}
			retFileName = context.resultPath;
		}

		/// <summary>
		/// Writes the result structure to the workbench's project file and returns the path, or
		/// null on failure. An existing file is reopened and updated only if overwriting is off and
		/// its extension matches the expected one. Otherwise it is deleted, along with its
		/// companion file, and rewritten. project must be non-null whenever an existing file may be
		/// opened.
		/// </summary>
		public static string ProcessConnections(BIMWizardVM wizardVm, IdeaConImportSettings importSettings, IdeaProject project, List<int> memberIds)
		{
			bool projectOpened = false;
			importSettings.CheckCreatedLines(wizardVm.CreatedLines);
			if (File.Exists(wizardVm.Workbench.NewProjectFileName))
			{
				if (!wizardVm.OverwriteExisting)
				{
					// The extension comparison is ordinal and case-sensitive, so a file whose
					// extension differs only in letter case is deleted and rewritten instead of
					// being updated.
					if (string.Equals(Path.GetExtension(wizardVm.Workbench.NewProjectFileName), StringTable.GetString(2871)))
					{
						project.Open(wizardVm.Workbench.NewProjectFileName, null);
						projectOpened = true;
					}
				}
			}

			string resultPath;
			if (!projectOpened)
			{
				if (File.Exists(wizardVm.Workbench.NewProjectFileName))
				{
					File.Delete(wizardVm.Workbench.NewProjectFileName);
					if (File.Exists(string.Concat(wizardVm.Workbench.NewProjectFileName, StringTable.GetString(1594))))
					{
						File.Delete(string.Concat(wizardVm.Workbench.NewProjectFileName, StringTable.GetString(1594)));
					}
				}
				resultPath = WriteModelFile(wizardVm.Base.resultStructure, importSettings, wizardVm.Workbench.NewProjectFileName, memberIds, null, null);
			}
			else
			{
				// Same fallback as the other writers: a false update with status 0 rewrites the
				// file, and any other status yields null.
				int status = 0;
				resultPath = wizardVm.Workbench.NewProjectFileName;
				if (!UpdateExistingProject(wizardVm.Base.resultStructure, importSettings, project, resultPath, memberIds, ref status))
				{
					if (status == 0)
					{
						if (File.Exists(resultPath))
						{
							File.Delete(resultPath);
						}
						resultPath = WriteModelFile(wizardVm.Base.resultStructure, importSettings, resultPath, memberIds, null, null);
					}
					else
					{
						resultPath = null;
					}
				}
				else
				{
					if (File.Exists(string.Concat(wizardVm.Workbench.NewProjectFileName, StringTable.GetString(1594))))
					{
						File.Delete(string.Concat(wizardVm.Workbench.NewProjectFileName, StringTable.GetString(1594)));
					}
					project.Save();
				}
			}

			// The project is closed even when it was never opened. The caller stays responsible
			// for disposing it.
			if (project != null)
			{
				project.Close();
			}
			return resultPath;
		}

		/// <summary>
		/// Starts the viewer executable found beside this assembly and passes the file path, plus
		/// extraArgs when given, through format strings. It waits for the viewer to exit when the
		/// settings are null or ask for it. Start or wait failures are only logged.
		/// </summary>
		internal static void LaunchViewerWithArgs(string filePath, IdeaSMemberImportSettings importSettings, string extraArgs = null)
		{
			string exePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), StringTable.GetString(3304));
			string arguments = string.Format(StringTable.GetString(3333), filePath);
			if (!string.IsNullOrEmpty(extraArgs))
			{
				arguments = string.Format(StringTable.GetString(3344), arguments, extraArgs);
			}
			s_logger.LogInformation(string.Concat(new string[]
			{
				StringTable.GetString(3359), exePath,
				StringTable.GetString(3396), exePath,
				StringTable.GetString(3396), arguments,
				StringTable.GetString(3403)
			}));
			try
			{
				using (Process process = new Process())
				{
					process.StartInfo = new ProcessStartInfo(exePath, arguments);
					process.Start();
					if (importSettings == null)
					{
						s_logger.LogInformation(StringTable.GetString(3406));
						// Polls every 500 ms until the process has exited; the using block then
						// disposes only the Process object, not the running program.
						while (!process.HasExited)
						{
							process.WaitForExit(500);
						}
					}
					else if (importSettings.WaitForExit)
					{
						s_logger.LogInformation(StringTable.GetString(3527));
						while (!process.HasExited)
						{
							process.WaitForExit(500);
						}
					}
					s_logger.LogInformation(StringTable.GetString(3648));
				}
			}
			catch (Exception ex)
			{
				s_logger.LogError(StringTable.GetString(3705), ex);
			}
		}

		/// <summary>
		/// Works like LaunchViewerWithArgs but takes connection import settings. When a library
		/// folder exists at a fixed location relative to the file's folder, the shared-repository
		/// parameter and that folder are added to the arguments.
		/// </summary>
		internal static void LaunchViewerForFile(string filePath, IdeaConImportSettings importSettings, string extraArgs = null)
		{
			string exePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), StringTable.GetString(3764));
			// GetFullPath resolves any relative parts, so the folder passed on is absolute. If
			// filePath has no directory part, GetDirectoryName returns an empty string and the
			// folder is resolved from the current directory.
			string librariesDir = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(filePath), StringTable.GetString(3801)));
			librariesDir = Path.Combine(librariesDir, StringTable.GetString(3808));
			string arguments = string.Empty;
			if (Directory.Exists(librariesDir))
			{
				arguments = string.Format(StringTable.GetString(3823), filePath, SyneLin.Constants.SharedReposParam, librariesDir);
			}
			else
			{
				arguments = string.Format(StringTable.GetString(3333), filePath);
			}
			if (!string.IsNullOrEmpty(extraArgs))
			{
				arguments = string.Format(StringTable.GetString(3344), arguments, extraArgs);
			}
			s_logger.LogInformation(string.Concat(new string[]
			{
				StringTable.GetString(3359), exePath,
				StringTable.GetString(3396), exePath,
				StringTable.GetString(3396), arguments,
				StringTable.GetString(3403)
			}));
			try
			{
				using (Process process = new Process())
				{
					process.StartInfo = new ProcessStartInfo(exePath, arguments);
					process.Start();
					if (importSettings == null)
					{
						s_logger.LogInformation(StringTable.GetString(3852));
						while (!process.HasExited)
						{
							process.WaitForExit(500);
						}
					}
					else if (importSettings.WaitForExit)
					{
						s_logger.LogInformation(StringTable.GetString(3979));
						while (!process.HasExited)
						{
							process.WaitForExit(500);
						}
					}
					s_logger.LogInformation(StringTable.GetString(4106));
				}
			}
			catch (Exception ex)
			{
				s_logger.LogError(StringTable.GetString(4169), ex);
			}
		}

		/// <summary>
		/// Reads an open model and optional results from streams, writes a new connection file
		/// under a GUID-based name in the working directory, and opens it in the viewer with an
		/// extra argument. Returns the path, or null if writing failed.
		/// </summary>
		internal static string ImportStreamsAndSave(
			Stream filestream,
			Stream forcestream,
			Stream actionStream,
			Stream resultStream,
			IdeaConImportSettings importSetting,
			bool needDispose)
		{
			string file = null;
			IMprlManager mprlManager = ProgramInfoGeneratorAccess.GetContainer().Resolve<IMprlManager>();
			using (IdeaProject project = new IdeaProject(mprlManager))
			{
				SyneLin.OpenModel.OpenModel model = null;
				OpenModelResult loadedRes = null;
				byte[] resultByte = null;
				try
				{
					model = UasStructureInfo.ReadOpenModelFromStream(filestream);
					if (forcestream != null)
					{
						loadedRes = OpenModelResult.Get(forcestream);
					}
					if (resultStream != null)
					{
						using (MemoryStream ms = new MemoryStream())
						{
							resultStream.CopyTo(ms);
							resultByte = ms.ToArray();
						}
					}
				}
				finally
				{
					// Only the model, force and result streams are closed here when the caller
					// hands them over.
					if (needDispose)
					{
						if (filestream != null)
						{
							filestream.Close();
						}
						if (forcestream != null)
						{
							forcestream.Close();
						}
						if (resultStream != null)
						{
							resultStream.Close();
						}
					}
				}

				// The document is created from the possibly null settings, and the same settings
				// object goes to the writer and the launcher.
				IServiceInputParam document = DocumentFactory.CreateDocument(mprlManager, project, model, loadedRes, importSetting);
				project.SetActiveDocument(document);
				string fileName = string.Concat(StringTable.GetString(2708), Guid.NewGuid().ToString().Substring(0, 8), StringTable.GetString(2733));
				file = Path.Combine(PrideZa.BIMLink.BIMLinkIDEA.WorkingDirectory, fileName);
				if (File.Exists(file))
				{
					File.Delete(file);
				}
				// When writing fails, file becomes null and the viewer is not launched.
				file = WriteModelFile(document, importSetting, file, null, resultByte, model);
			}
			if (file != null)
				LaunchViewerForFile(file, importSetting, StringTable.GetString(109));
			return file;
		}

		/// <summary>
		/// Forwards the integer-id form of the request unchanged to ExportModelWizard_ById,
		/// including the ref result name.
		/// </summary>
		internal static void ImportByIndexLists(
			Action<IIOMSettings, IDEAProgress> ActionProgress,
			IIdeaProject ideaProj,
			string outputFile,
			List<int> lstMemberIds,
			List<int> lssCssIds,
			List<int> lstNoCss,
			string cssFilePath, ref string retFileName)
		{
			ExportModelWizard_ById(ActionProgress, ideaProj, outputFile, lstMemberIds, lssCssIds, lstNoCss, cssFilePath, ref retFileName);
		}

		/// <summary>
		/// Builds a model with the given progress callback, using the ECEN country code and 1D
		/// members only, and saves it to retFileName. retFileName then receives the stream's full
		/// path.
		/// </summary>
		internal static void ExportDefaultModel(Action<IIOMSettings, IDEAProgress> ActionProgress, ref string retFileName)
		{
			var modelGenerator = new IDEAOpenFormatModelGenerator(new ModelGeneratorSettings());
			var vm = new BIMWizardVM(null, null, 0, modelGenerator, null);
			vm.Workbench.NewProjectFileName = retFileName;
			vm.ModifyMemberCountry(CountryCode.ECEN);

			var createIOM = new BIMWizardVM.CreateIOM(ActionProgress.Invoke);
			var wizard = new BIMWizardController(vm, IDEAStructureType.type1D, modelGenerator, createIOM);
			vm.Wizard = wizard;

			var regenerate = wizard.CreateStructuralModel(null);
			vm.LoadMembers();
			wizard.FinishWizard();

			// FileMode.Create truncates any existing file, so no delete is needed here. Loading
			// recalculation and result loading happen while the stream is open, and SaveModel then
			// writes into it.
			using (var file = new FileStream(vm.Workbench.NewProjectFileName, FileMode.Create, FileAccess.Write))
			{
				SaveWizardState(vm.Base.resultStructure, vm);
				vm.Base.resultStructure.Model.Loading.Recalculate();
				vm.Base.resultStructure.Model.Update();
				if (vm.Base.resultStructure.Results == null)
				{
					IAnalysisModelDescriptor analysisModelDescriptor = vm.Base.resultStructure.Model.AnalysisModels.GetModels(AnalysisType.LinearSingleStep).FirstOrDefault();
					string analysisModelFile = Path.Combine(vm.Base.resultStructure.ProjectDirectory, DefaultFileNames.AnalysisModelDirectory, analysisModelDescriptor.FileName);
					vm.Base.resultStructure.Analysis.GetSolverResultManager(analysisModelDescriptor);
					vm.Base.resultStructure.LoadAnalysisResultsFrom(new FileInfo(analysisModelFile));
				}
				// A fresh default settings object is checked against the created lines and used
				// for saving; no caller settings are involved.
				IdeaConImportSettings settings = IdeaConImportSettings.DefaultNewFromXmlMasterFeaturesAllMembers();
				settings.CheckCreatedLines((vm as BIMWizardVMConnection).CreatedLines);
				CIUtilities.SaveModel(vm.Base.resultStructure, file, settings, null);
				file.Close();
				retFileName = file.Name;
			}

			vm.Dispose();
		}

		/// <summary>
		/// Builds a 1D model from the given project with the ECEN country code and saves it to
		/// retFileName. The first two entries of lstNoCssGuids are matched against member names to
		/// pair two beams. When cssFilePath is given, three files are swapped by
		/// FileHelper.ReplaceFile and retFileName ends up as cssFilePath.
		/// </summary>
		internal static void ImportByIndexLists(
			Action<IIOMSettings, IDEAProgress> ActionProgress,
			IIdeaProject ideaProj,
			string outputFile,
			List<string> lstMemberGuids,
			List<string> lssCssGuids,
			List<string> lstNoCssGuids,
			string cssFilePath, ref string retFileName)
		{
			var nameFilter = new MemberNameFilter();
			nameFilter.memberNames = lstNoCssGuids;
			var modelGenerator = new IDEAOpenFormatModelGenerator(new ModelGeneratorSettings());
			var vm = new BIMWizardVM(null, ideaProj, 0, modelGenerator, null);
			vm.Workbench.NewProjectFileName = retFileName;
			vm.ModifyMemberCountry(CountryCode.ECEN);

			var createIOM = new BIMWizardVM.CreateIOM(ActionProgress.Invoke);
			var wizard = new BIMWizardController(vm, IDEAStructureType.type1D, modelGenerator, createIOM);
			vm.Wizard = wizard;
			wizard.CreateStructuralModel(null);
			vm.LoadMembers();

			// With member names given, the first two are paired as a falling and a sloping member
			// that refer to each other. The pairing is skipped unless at least two names are given
			// and both match a member.
			if (nameFilter.memberNames != null)
			{
				if (nameFilter.memberNames.Count > 1)
				{
					// Names are matched against the model's 1D members, and the Ids found there
					// select the matching beam view models. The first match wins at each step.
					var typeFilter = new MemberTypeFilter();
					IContainer<IMember1D> members = vm.Base.resultStructure.Model.Elements.GetContainer<IMember1D>();
					IMember1D firstMember = members.Items.Values.FirstOrDefault(nameFilter.MatchesFirstName);
					IMember1D secondMember = members.Items.Values.FirstOrDefault(nameFilter.MatchesSecondName);
					BeamVM beam1 = null;
					BeamVM beam2 = null;
					if (firstMember != null && secondMember != null)
					{
						typeFilter.firstMemberType = firstMember.Id;
						typeFilter.secondMemberType = secondMember.Id;
						beam1 = vm.Members.FirstOrDefault(typeFilter.MatchesFirstType);
						beam2 = vm.Members.FirstOrDefault(typeFilter.MatchesSecondType);
					}
					if (beam1 != null && beam2 != null)
					{
						beam1.MemberType = BeamVM.MemberTypeE.Falling;
						beam1.CloseMember = beam2;
						beam2.MemberType = BeamVM.MemberTypeE.Sloping;
						beam2.CloseMember = beam1;
					}
				}
			}

			wizard.FinishWizard();
			using (var file = new FileStream(vm.Workbench.NewProjectFileName, FileMode.Create, FileAccess.Write))
			{
				SaveWizardState(vm.Base.resultStructure, vm);
				vm.Base.resultStructure.Model.Loading.Recalculate();
				vm.Base.resultStructure.Model.Update();
				if (vm.Base.resultStructure.Results == null)
				{
					IAnalysisModelDescriptor analysisModelDescriptor = vm.Base.resultStructure.Model.AnalysisModels.GetModels(AnalysisType.LinearSingleStep).FirstOrDefault();
					string analysisModelFile = Path.Combine(vm.Base.resultStructure.ProjectDirectory, DefaultFileNames.AnalysisModelDirectory, analysisModelDescriptor.FileName);
					vm.Base.resultStructure.Analysis.GetSolverResultManager(analysisModelDescriptor);
					vm.Base.resultStructure.LoadAnalysisResultsFrom(new FileInfo(analysisModelFile));
				}
				IdeaConImportSettings settings = IdeaConImportSettings.DefaultNewFromXmlMasterFeaturesAllMembers();
				settings.CheckCreatedLines((vm as BIMWizardVMConnection).CreatedLines);
				CIUtilities.SaveModel(vm.Base.resultStructure, file, settings, null);
				file.Close();
				retFileName = file.Name;
				// The saved file and two siblings, found by changing the extension on both paths,
				// are passed pairwise to FileHelper.ReplaceFile. The reported name then switches
				// to cssFilePath.
				if (cssFilePath != null)
				{
					FileHelper.ReplaceFile(cssFilePath, retFileName);
					FileHelper.ReplaceFile(Path.ChangeExtension(cssFilePath, StringTable.GetString(4234)), Path.ChangeExtension(retFileName, StringTable.GetString(4234)));
					FileHelper.ReplaceFile(Path.ChangeExtension(cssFilePath, StringTable.GetString(4241)), Path.ChangeExtension(retFileName, StringTable.GetString(4241)));
					retFileName = cssFilePath;
				}
			}

			vm.Dispose();
		}

		/// <summary>
		/// Delegates to WizardStateWriter with the view model's result structure and the view
		/// model; inputParam does not enter the call.
		/// </summary>
		public static void SaveWizardState(IServiceInputParam inputParam, BIMWizardVM wizardVm)
		{
			WizardStateWriter.Save(wizardVm.Base.resultStructure, wizardVm);
		}

		/// <summary>
		/// Returns the default settings when no stream is given; otherwise deserializes the stream
		/// as XML. The result is null if the root does not deserialize to IdeaConImportSettings,
		/// and deserialization errors propagate. The stream is disposed afterwards when needDispose
		/// is set, even on error.
		/// </summary>
		internal static IdeaConImportSettings LoadImportSettings(Stream settingsStream, bool needDispose)
		{
			IdeaConImportSettings keybindingSet = null;
			if (settingsStream == null)
			{
				keybindingSet = IdeaConImportSettings.DefaultNewFromXmlMasterFeaturesAllMembers();
				return keybindingSet;
			}
			try
			{
				keybindingSet = new XmlSerializer(typeof(IdeaConImportSettings)).Deserialize(settingsStream) as IdeaConImportSettings;
			}
			finally
			{
				if (needDispose)
				{
					settingsStream.Dispose();
				}
			}
			return keybindingSet;
		}

		/// <summary>
		/// Groups a beam segment model type, a set of forces and a double offset into one record.
		/// </summary>
		private class ForcesInfo
		{
			public ConModeler.ConnectionPlugIn.BeamSegmentModelType modelType;
			public SyneLin.Connections.Data.ForcesIn forces;
			public double offset;
			public ForcesInfo() { }
		}

		/// <summary>
		/// Completion state for a wizard that writes one connection file per connection point.
		/// resultPath is the original project file name on success and null when the wizard was
		/// cancelled or gave no result.
		/// </summary>
		private sealed class ConnectionPointsHandler
		{
			public BIMWizardVM wizardVm;
			public string resultPath;
			public IdeaSMemberImportSettings importSettings;
			public IdeaProject project;
			public ConnectionPointsHandler() { }
			/// <summary>
			/// On a confirmed result the model is saved and created lines are checked. Then, for
			/// every connection point with a file name, NewProjectFileName is pointed at that file
			/// under the project directory and ProcessConnections runs with the point's Id. The
			/// original name is restored afterwards.
			/// </summary>
			internal void OnConnectionPointsReady(WizardArgs args)
			{
				// Stays null unless TryGetContainer finds connection points in the model; without
				// them no files are written, but the result path is still set.
				IContainer<IConnectionPoint> connectionPoints = default;
				if (args.Result.HasValue)
				{
					if (args.Result.Value)
					{
						wizardVm.Base.SaveModel();
						importSettings.CheckCreatedLines(wizardVm.CreatedLines);
						if (wizardVm.Base.resultStructure.Model.Elements.TryGetContainer<IConnectionPoint>(ref connectionPoints))
						{
							IReadOnlyDictionary<int, IConnectionPoint> points = connectionPoints.Items;
							string originalFileName = wizardVm.Workbench.NewProjectFileName;
							foreach (IConnectionPoint point in points.Values)
							{
								var memberIds = new List<int> { point.Id };
								// The connection folder under the project directory is created on
								// demand before each write.
								if (!Directory.Exists(Path.Combine(wizardVm.Base.resultStructure.ProjectDirectory, DefaultFileNames.ConnectionDir)))
								{
									Directory.CreateDirectory(Path.Combine(wizardVm.Base.resultStructure.ProjectDirectory, DefaultFileNames.ConnectionDir));
								}
								if (point.FileName != null)
								{
									wizardVm.Workbench.NewProjectFileName = Path.Combine(wizardVm.Base.resultStructure.ProjectDirectory, point.FileName);
									BimImportService.ProcessConnections(wizardVm, importSettings, project, memberIds);
								}
							}
							wizardVm.Workbench.NewProjectFileName = originalFileName;
						}
						resultPath = wizardVm.Workbench.NewProjectFileName;
						return;
					}
				}
				resultPath = null;
			}
		}

		/// <summary>
		/// Selects members by name from the list assigned before use. Both matchers index the list
		/// directly, so it must hold at least two names, which the caller checks first.
		/// </summary>
		private sealed class MemberNameFilter
		{
			public List<string> memberNames;
			public MemberNameFilter() { }
			internal bool MatchesFirstName(IMember1D member)
			{
				return member.Name == memberNames[0];
			}
			internal bool MatchesSecondName(IMember1D member)
			{
				return member.Name == memberNames[1];
			}
		}

		/// <summary>
		/// Holds the Ids of the two members matched by name and compares them with BeamVM.Id to
		/// find the matching beam view models.
		/// </summary>
		private sealed class MemberTypeFilter
		{
			public int firstMemberType;
			public int secondMemberType;
			public MemberTypeFilter() { }
			internal bool MatchesFirstType(BeamVM beam)
			{
				return beam.Id == firstMemberType;
			}
			internal bool MatchesSecondType(BeamVM beam)
			{
				return beam.Id == secondMemberType;
			}
		}

		/// <summary>
		/// Completion state for ImportModelToProject's wizard window; the caller fills every field
		/// before the window is shown.
		/// </summary>
		private sealed class WizardCompletionHandler
		{
			public BIMWizardVM wizardVm;
			public IdeaConImportSettings settings;
			public string resultPath;
			public IdeaConImportSettings importSettings;
			public IdeaProject project;
			public WizardCompletionHandler() { }
			/// <summary>
			/// A null or false result sets resultPath to null. On success the envelope result class
			/// is switched using the caller's settings, and ProcessConnections writes or updates
			/// the file for all members.
			/// </summary>
			internal void OnWizardCompleted(WizardArgs args)
			{
				if (args.Result.HasValue)
				{
					if (args.Result.Value)
					{
						IResultClass resultClass = ResultClassUtilities.GetResultClasses(wizardVm.Base.resultStructure.Model, TypeResultsClass.Envelope).DefaultResultClass;
						if (resultClass != null)
						{
							resultClass.IsActive = !settings.ImportDesignLoad;
							resultClass.Update();
						}
						resultPath = BimImportService.ProcessConnections(wizardVm, importSettings, project, null);
						return;
					}
				}
				resultPath = null;
			}
		}

		/// <summary>
		/// Completion state for ImportFromStreams; it mirrors that method's locals so that the
		/// callback can finish the same write-or-update decision.
		/// </summary>
		private sealed class ModelImportContext
		{
			public IdeaConImportSettings importSettings;
			public bool usedFallback;
			public string resultPath;
			public SyneLin.OpenModel.OpenModel openModel;
			public IdeaProject project;
			public IServiceInputParam inputParam;
			public byte[] fileBytes;
			public BIMWizardVM wizardVm;
			public ModelImportContext() { }
			/// <summary>
			/// Created lines are checked only when not importing details. A reused file is updated
			/// in place, rewritten from the result structure without raw bytes if the update fails
			/// with status 0, or left with a null path otherwise. A new file is rewritten from the
			/// document with the stored bytes and model. A cancelled wizard sets the path to an
			/// empty string, not null.
			/// </summary>
			internal void OnModelWizardCompleted(WizardArgs args)
			{
				if (args.Result.HasValue)
				{
					if (args.Result.Value)
					{
						if (!importSettings.ImportDetail)
						{
							importSettings.CheckCreatedLines((wizardVm as BIMWizardVMConnection).CreatedLines);
						}
						BimImportService.SaveWizardState(inputParam, wizardVm);
						IResultClass resultClass = ResultClassUtilities.GetResultClasses(wizardVm.Base.resultStructure.Model, TypeResultsClass.Envelope).DefaultResultClass;
						if (resultClass != null)
						{
							resultClass.IsActive = !importSettings.ImportDesignLoad;
							resultClass.Update();
						}
						if (usedFallback)
						{
							int status = 0;
							if (!BimImportService.UpdateExistingProject(inputParam, importSettings, project, resultPath, null, ref status))
							{
								if (status == 0)
								{
									if (File.Exists(resultPath))
									{
										File.Delete(resultPath);
									}
									resultPath = BimImportService.WriteModelFile(wizardVm.Base.resultStructure, importSettings, resultPath, null, null, null);
									return;
								}
								resultPath = null;
								return;
							}
							if (File.Exists(string.Concat(wizardVm.Workbench.NewProjectFileName, StringTable.GetString(1594))))
							{
								File.Delete(string.Concat(wizardVm.Workbench.NewProjectFileName, StringTable.GetString(1594)));
							}
							project.Save();
							return;
						}
						if (File.Exists(resultPath))
						{
							File.Delete(resultPath);
						}
						resultPath = BimImportService.WriteModelFile(inputParam, importSettings, resultPath, null, fileBytes, openModel);
						return;
					}
				}
				resultPath = string.Empty;
			}
		}

		/// <summary>
		/// Completion state for ImportModelPart; partIndex becomes the only member id when the
		/// result is written.
		/// </summary>
		private sealed class PartImportContext
		{
			public int partIndex;
			public BIMWizardVM wizardVm;
			public string resultPath;
			public IdeaConImportSettings importSettings;
			public IdeaProject project;
			public PartImportContext() { }
			/// <summary>
			/// A confirmed wizard refreshes the view model before ProcessConnections writes the
			/// part. A null or false result leaves the path null, so no viewer is launched.
			/// </summary>
			internal void OnPartWizardCompleted(WizardArgs args)
			{
				if (args.Result.HasValue)
				{
					if (args.Result.Value)
					{
						var memberIds = new List<int> { partIndex };
						wizardVm.Base.Refresh();
						resultPath = BimImportService.ProcessConnections(wizardVm, importSettings, project, memberIds);
						return;
					}
				}
				resultPath = null;
			}
		}
	}
}
