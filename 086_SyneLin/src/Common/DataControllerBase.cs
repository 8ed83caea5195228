/*
 * Manages the life cycle of one project's data of type D: creating, opening, saving and closing
 * it, recovering it after a crash, wiring up the plug-in admin and working with an optional remote
 * data storage. New and Open requests first pass through CanBeOpenTemp. It may offer to recover a
 * binary snapshot left by a process that is no longer running. The data is then loaded by DataOpen
 * or OpenIdeaFile. Next, myDalModel.CreateModel runs on a worker task behind a progress dialog,
 * and its result goes back to the UI dispatcher, into GoDataChanged. DataSave writes a packed
 * project file, a project folder, an XML file or the per-process snapshot, and every real save
 * rewrites the snapshot too. IsTempSaved records changes not yet in a real file, and closing runs
 * the chain PlugInAdmin.CanClose, CanBeSaveTemp, ReleasePlugins, myDalModel.Close, OnProjectClosed
 * and ReleasePGAdmin in that order.
 */
using GALVENO.ArchiveTools;
using CI.BasicTypes;
using CI.Common;
using CI.LibraryProxy;
using CI.SceneDrw2D;
using CI.SceneDrw2D.Pools;
using GALVENO.Services.Common;
using SyneLin.Common.PlugIn;
using SyneLin.Controls;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Model;
using SyneLin.WsBase;
using SyneLin.WsBase.DataProvider;
using SyneLin.Common;
using PrideZa.AppErrorHandler;
using PrideZa.Diagnostics;
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Policy;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using Unity;
using Unity.Resolution;
using static SyneLin.WsBase.StorageActionResult;
using Properties = SyneLin.WsBase.Properties;

namespace SyneLin.Common
{
	// The one-assembly build also holds SyneLin.Properties (047), which would hide the alias above.
	using Properties = SyneLin.WsBase.Properties;

	/// <summary>
	/// Derived classes supply the file extensions and override the virtual hooks. D must be a
	/// reference type, because the code tests loaded data against null to tell success from
	/// failure.
	/// </summary>
	public abstract class DataControllerBase<D> : IMainRegionControler where D : class
	{
		/// <summary>
		/// The logger name carries D's type name in lower case, so a D named ModelData logs under
		/// "synelin.common.datacontrollerbase&lt;modeldata&gt;".
		/// </summary>
		protected readonly IIdeaLogger dataProviderLoggerBase = IdeaDiagnostics.GetLogger("synelin.common.datacontrollerbase<" + typeof(D).Name.ToLower() + ">");

		private readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("idearswsbase.datacontrollerbase");

		protected IUnityContainer myContainer;

		protected IDalModel<D> myDalModel;

		public IPlugInAdmin PlugInAdmin;

		/// <summary>
		/// Backing field of IsTempSaved. When true, the current data has changes that exist only in
		/// the temp snapshot and not in a real project file.
		/// </summary>
		private bool myTempSaved;

		private bool isFromRecovery;

		protected RecentFilesManager recentFileManager;

		/// <summary>
		/// Current process id. It names this process's snapshot file, and IsUnsavedDataTemp checks
		/// it against running processes to find snapshots whose owner has exited.
		/// </summary>
		private int myPID;

		/// <summary>
		/// Guid of this session's temp folder. It is stored inside each snapshot, so that recovery
		/// can reattach to the same folder through SetTempDirID.
		/// </summary>
		private Guid myTempDirID;

		/// <summary>
		/// SettingsStorage.TempWsDir() combined with myTempDirID. It holds the model's ProjectDir
		/// and the Archiv folder, and DeleteDataTemp removes it.
		/// </summary>
		private string myTempDir;

		private const string VerifyFileName = "Verification.xml";

		/// <summary>
		/// Path of the project's real file. The empty string means "no file yet": ShortFileName and
		/// DataSave both test for "" exactly, and a project opened from a folder also keeps "".
		/// </summary>
		private string myFileName = "";

		/// <summary>
		/// Set only from the command line in the constructor. GoOpenProject passes it to
		/// ConnectSharedRepositories when a packed or folder project is open.
		/// </summary>
		protected string SharedLibraryPath
		{
			get;
			set;
		}

		/// <summary>
		/// Set from the command line. When present, the open and save dialogs start here, and the
		/// folder is created if it does not exist.
		/// </summary>
		protected string ProjectDirectoryPath
		{
			get;
			set;
		}

		/// <summary>
		/// Extension of the plain XML format, which ParseExtType maps to ExtType.ws. The snapshot
		/// file name and the modeler data file name are also built from it.
		/// </summary>
		public string XmlFileExtension
		{
			get;
			protected set;
		}

		/// <summary>
		/// Extension of the packed project format, which ParseExtType maps to ExtType.idea.
		/// DataSave also uses it to offer a default name in the save dialog.
		/// </summary>
		public string BinFileExtension
		{
			get;
			protected set;
		}

		public IDataProvider<D> DataProvider => myDalModel.Provider;

		/// <summary>The folder of the opened project's files (in the program's working folder).</summary>
		public string ProjectDir => myDalModel.ProjectDir;

		/// <summary>
		/// The controller counts as holding a project exactly when the provider's Data is non-null.
		/// </summary>
		public bool IsExistData => DataProvider.Data != null;

		public virtual bool AnyProjectItem => DataProvider.Data != null;

		/// <summary>
		/// Resolved in InitDataStorage, and stays null when no IDataStorageWs is registered in the
		/// container.
		/// </summary>
		private SyneLin.WsBase.IDataStorageWs dataStorage
		{
			get;
			set;
		}

		/// <summary>
		/// Filled in asynchronously from the storage's answer, and reset through
		/// RaiseCanExecuteChangedThreadSafe after each storage operation.
		/// </summary>
		private bool isDataStorageEnabled
		{
			get;
			set;
		}

		/// <summary>
		/// Called from the base constructor, so an override runs before the derived constructor
		/// body and cannot rely on fields that body sets.
		/// </summary>
		protected abstract void InitFileExtension();

		/// <summary>
		/// The model is stored before SetTempDirID, because that call writes myDalModel.ProjectDir.
		/// For each command-line parameter, only the first argument starting with its prefix
		/// (case-insensitive) is used, and the value is the text after the prefix.
		/// </summary>
		public DataControllerBase(IUnityContainer container, IDalModel<D> model)
		{
			myContainer = container;
			myDalModel = model;
			InitFileExtension();
			SetTempDirID(Guid.NewGuid());
			myPID = Process.GetCurrentProcess().Id;
			InitRecenFileManager();
			string[] commandLineArgs = Environment.GetCommandLineArgs();
			if (commandLineArgs != null)
			{
				string sharedLibraryArg = commandLineArgs.FirstOrDefault((string a) => a.StartsWith(SyneLin.Constants.SharedReposParam, StringComparison.InvariantCultureIgnoreCase));
				if (!string.IsNullOrEmpty(sharedLibraryArg))
				{
					string sharedLibraryPath = sharedLibraryArg.Substring(SyneLin.Constants.SharedReposParam.Length);
					dataProviderLoggerBase.LogDebug("SharedLibraryPath = '" + sharedLibraryPath + "'");
					SharedLibraryPath = sharedLibraryPath;
				}
				string projectDirectoryArg = commandLineArgs.FirstOrDefault((string a) => a.StartsWith(SyneLin.Constants.ProjectDirectoryParam, StringComparison.InvariantCultureIgnoreCase));
				if (!string.IsNullOrEmpty(projectDirectoryArg))
				{
					string projectDirectoryPath = projectDirectoryArg.Substring(SyneLin.Constants.ProjectDirectoryParam.Length);
					dataProviderLoggerBase.LogDebug("ProjectDirectoryPath = '" + projectDirectoryPath + "'");
					ProjectDirectoryPath = projectDirectoryPath;
				}
			}
			MemoryFactory.ExitEmulator();
		}

		/// <summary>
		/// Data storage is set up only once the view exists, because its asynchronous answer is
		/// applied through the application dispatcher and refreshes UI buttons.
		/// </summary>
		public void OnViewLoaded()
		{
			InitDataStorage();
		}

		protected virtual void UiButttonEnableRefresh()
		{
		}

		/// <summary>
		/// Does nothing unless IIdleEvent is registered and the resolved instance also implements
		/// IIdleEventGenerator. GoDataChanged starts the generator for each new data object, and
		/// CloseProject stops it.
		/// </summary>
		protected void IdleStart()
		{
			if (myContainer.IsRegistered<IIdleEvent>())
			{
				IIdleEventGenerator idleEventGenerator = myContainer.Resolve<IIdleEvent>() as IIdleEventGenerator;
				if (idleEventGenerator != null)
				{
					idleEventGenerator.Start();
				}
			}
		}

		protected void IdleStop()
		{
			if (myContainer.IsRegistered<IIdleEvent>())
			{
				IIdleEventGenerator idleEventGenerator = myContainer.Resolve<IIdleEvent>() as IIdleEventGenerator;
				if (idleEventGenerator != null)
				{
					idleEventGenerator.Stop();
				}
			}
		}

		public bool IsAutomationMode
		{
			get;
			set;
		}

		/// <summary>
		/// The setter returns early when the value is unchanged, so UiButttonEnableRefresh fires
		/// only on real transitions.
		/// </summary>
		protected bool IsTempSaved
		{
			get
			{
				ideaLogger.LogTrace($"get IsTempSaved returns {myTempSaved}.");
				return myTempSaved;
			}
			set
			{
				if (myTempSaved == value)
				{
					ideaLogger.LogTrace($"set IsTempSaved set to {value} (not changed).");
					return;
				}
				ideaLogger.LogTrace($"set IsTempSaved set to {value} (changed from {myTempSaved}).");
				myTempSaved = value;
				UiButttonEnableRefresh();
			}
		}

		protected bool IsFromRecovery
		{
			get
			{
				return isFromRecovery;
			}
			set
			{
				isFromRecovery = value;
			}
		}

		/// <summary>
		/// Marks the data as changed, which makes CanBeSaveTemp ask about saving when the project
		/// closes.
		/// </summary>
		public void SetProjectChangedOn()
		{
			IsTempSaved = true;
		}

		/// <summary>
		/// Set by CanBeOpenTemp from a "-CMD:" argument. When non-empty, OnCustomCommand runs after
		/// a project is created or opened, and CanBeSaveTemp skips its prompt unless
		/// IsAutomationMode is set.
		/// </summary>
		protected string CommandModeArgument
		{
			get;
			set;
		}

		/// <summary>
		/// Set from "-OUTDIR:" only when a "-CMD:" argument is also present.
		/// </summary>
		protected string CommandOutputDir
		{
			get;
			set;
		}

		/// <summary>
		/// Compares case-insensitively, and the XML extension is tested first. Any name with no
		/// extension, such as a folder path, gives ideaInDir, and an unmatched extension gives no.
		/// </summary>
		private ExtType ParseExtType(string filename)
		{
			string extension = Path.GetExtension(filename);
			if (string.Compare(extension, XmlFileExtension, StringComparison.OrdinalIgnoreCase) == 0)
			{
				return ExtType.ws;
			}
			if (string.Compare(extension, BinFileExtension, StringComparison.OrdinalIgnoreCase) == 0)
			{
				return ExtType.idea;
			}
			if (string.IsNullOrEmpty(extension))
			{
				return ExtType.ideaInDir;
			}
			return ExtType.no;
		}

		public string CurrentProjectFilePath
		{
			get
			{
				return myFileName;
			}
			set
			{
				myFileName = value;
			}
		}

		/// <summary>
		/// Returns the file name without its folder. For an unsaved project it returns the
		/// NonameFile resource, and with no data at all it returns null.
		/// </summary>
		public virtual string ShortFileName
		{
			get
			{
				if (myFileName == "")
				{
					if (IsExistData)
					{
						return Properties.Resources.NonameFile;
					}
					return null;
				}
				return new FileInfo(myFileName).Name;
			}
		}

		protected virtual void WriteMainWindowTitle()
		{
		}

		/// <summary>
		/// Builds a file-dialog filter. With a BinFileExtension of ".abc", the save filter is
		/// "&lt;ModelerFileBin&gt; (*.abc)|*.abc", and open mode puts an "all" entry built from
		/// AllModelerDataExt in front of it.
		/// </summary>
		protected string ModelerDataFilter(bool isOpen = false)
		{
			string text = "";
			if (isOpen)
			{
				text = string.Format("{0} ({2})|{2}|", Properties.Resources.ModelerFileAll, BinFileExtension, AllModelerDataExt());
			}
			text += $"{Properties.Resources.ModelerFileBin} (*{BinFileExtension})|*{BinFileExtension}";
			return text;
		}

		/// <summary>
		/// Removes ".ws" from the XML extension and puts "*.*" in front, so an extension ".xyz.ws"
		/// would give the pattern "*.*.xyz".
		/// </summary>
		protected string AllModelerDataExt()
		{
			string text = XmlFileExtension;
			text = text.Replace(".ws", "");
			return "*.*" + text;
		}

		/// <summary>
		/// Passing a null filename with no dialog routes DataSave to the per-process snapshot, and
		/// IsTempSaved takes the save result. For a project opened from a folder, DataSave writes
		/// into that folder instead.
		/// </summary>
		protected void TempDataSave()
		{
			if (IsExistData)
			{
				DataSave(DataProvider.Data, null, false, delegate(bool b)
				{
					IsTempSaved = b;
				});
			}
		}

		/// <summary>
		/// The default dialog folder is a fixed subfolder of the user's Personal folder.
		/// </summary>
		protected string DocumentDir()
		{
			return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "IDEA TorneRa");
		}

		/// <summary>
		/// Called after the model is built on open, only when a packed or folder project is loaded
		/// and SharedLibraryPath is set.
		/// </summary>
		protected virtual void ConnectSharedRepositories(string sharedReposDir, IIdeaProject myIdeaProject)
		{
		}

		/// <summary>
		/// Runs after CreateModel on both the open path and the recovery path, before the data
		/// reaches GoDataChanged.
		/// </summary>
		protected virtual void InitializeAppSettings()
		{
		}

		protected virtual void CommitSharedRepositories()
		{
		}

		/// <summary>
		/// First step of OnProjectClosed.
		/// </summary>
		protected virtual void CloseSharedRepositories()
		{
		}

		/// <summary>
		/// Only exceptions thrown synchronously are shown here. Failures inside the progress
		/// dialog's worker task do not reach this catch.
		/// </summary>
		public void NewProject()
		{
			try
			{
				CanBeOpenTemp(GoNewProject);
			}
			catch (Exception ex)
			{
				new MessageDialog(Properties.Resources.MsgTitleError, ex.Message, MessageDesign.Information);
			}
		}

		/// <summary>
		/// CreateModel runs on a worker task with no id and default(D). Its result goes back to the
		/// application dispatcher, and the progress dialog is closed whether or not data came back.
		/// </summary>
		private void GoNewProject()
		{
			((IWsPipe)myDalModel).ProgressDialog(SharedAppData.ApplicationName, Properties.Resources.LoadPrjData, wait: false, delegate(Dispatcher disp, Action closeProgress)
			{
				Task.Factory.StartNew(delegate
				{
					myDalModel.CreateModel(null, default(D), delegate(D data)
					{
						if (data != null)
						{
							Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate
							{
								closeProgress();
								GoDataChanged(data);
								OnProjectCreated(data);
								if (!string.IsNullOrEmpty(CommandModeArgument))
								{
									ideaLogger.LogInformation($"Application {SharedAppData.ApplicationName} runs in command mode - {CommandModeArgument}");
									OnCustomCommand();
								}
							});
						}
						else
						{
							Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate
							{
								closeProgress();
							});
						}
					});
				});
			});
		}

		/// <summary>
		/// For non-null data, creates a fresh PlugInAdmin, registers it in the container and
		/// subscribes the handlers that ReleasePGAdmin later removes. For null data, which comes
		/// from OnProjectClosed, it only forwards to OnDataChanged.
		/// </summary>
		protected void GoDataChanged(D data, bool isFromRecovery = false)
		{
			if (data != null)
			{
				PlugInAdmin = new PlugInAdmin();
				myContainer.RegisterInstance(PlugInAdmin);
				PlugInAdmin.OnChangedData += myPlugInAdmin_OnChangedData;
				PlugInAdmin.OnChangedActualPlugIn += OnChangedActualPlugIn;
				PlugInAdmin.OnChangedActualTask += OnChangedActualTaskPlugIn;
				IdleStart();
			}
			IsFromRecovery = isFromRecovery;
			OnDataChanged(data);
		}

		protected virtual void OnChangedActualTaskPlugIn(IPlugIn sender, IPlugInTask _old, IPlugInTask _new)
		{
		}

		protected virtual void OnChangedActualPlugIn(IPlugIn _old, IPlugIn _new)
		{
		}

		protected virtual void OnProjectOpenned(D data)
		{
		}

		protected virtual void OnProjectCreated(D data)
		{
		}

		/// <summary>
		/// New data gets an initial snapshot, and then IsTempSaved is cleared so that a freshly
		/// loaded project does not count as changed. Null data deletes the snapshot and temp
		/// folder, clears the file name and disposes the provider's data if it is IDisposable.
		/// </summary>
		protected virtual void OnDataChanged(D data)
		{
			if (data != null)
			{
				TempDataSave();
				IsTempSaved = false;
			}
			else
			{
				DeleteDataTemp(myPID, dirTemp: true);
				myFileName = "";
				if (DataProvider.Data != null && DataProvider.Data is IDisposable)
				{
					((IDisposable)(object)DataProvider.Data).Dispose();
				}
			}
		}

		/// <summary>
		/// Runs through CanBeOpenTemp, so a pending crash snapshot may be recovered instead and the
		/// open dialog then never appears.
		/// </summary>
		public void OpenProject()
		{
			try
			{
				CanBeOpenTemp(delegate
				{
					GoOpenProject();
				});
			}
			catch (Exception ex)
			{
				new MessageDialog(Properties.Resources.MsgTitleError, ex.Message, MessageDesign.Information);
			}
		}

		/// <summary>
		/// Skips the recovery check. An open project is closed first, and the new file is opened
		/// only when the close callback reports true.
		/// </summary>
		public void OpenProject(string projectFileName)
		{
			ideaLogger.LogTrace("OpenProject, file name = '" + projectFileName + "'.");
			if (IsExistData)
			{
				CloseProject(delegate(bool b)
				{
					if (b)
					{
						GoOpenProject(projectFileName);
					}
				});
			}
			else
			{
				GoOpenProject(projectFileName);
			}
		}

		/// <summary>
		/// DataOpen runs on the calling thread and may show a dialog, and CheckData can veto the
		/// result. ConnectSharedRepositories and InitializeAppSettings run in the CreateModel
		/// callback before the UI work is queued, and the progress dialog is closed even when the
		/// model comes back null.
		/// </summary>
		public void GoOpenProject(string filename = null)
		{
			dataProviderLoggerBase.LogDebug("Opening '" + ((filename != null) ? filename : "<null>") + "'");
			D data = DataOpen(fromTemp: false, filename);
			if (data != null)
			{
				if (!CheckData(data))
				{
					return;
				}
				((IWsPipe)myDalModel).ProgressDialog(SharedAppData.ApplicationName, Properties.Resources.LoadPrjData, wait: false, delegate(Dispatcher disp, Action act)
				{
					Task.Factory.StartNew(delegate
					{
						myDalModel.CreateModel(null, data, delegate(D d)
						{
							// myIdeaProject is non-null only when OpenIdeaFile handled the file,
							// so XML files never connect shared repositories.
							if (myIdeaProject != null && !string.IsNullOrEmpty(SharedLibraryPath))
							{
								ConnectSharedRepositories(SharedLibraryPath, myIdeaProject);
							}
							InitializeAppSettings();
							BeginInvokeExceptionHandler.BeginInvokeWithExceptionLogging(Application.Current.Dispatcher, "GoOpenProject, filename = '" + ((filename != null) ? filename : "<null>") + "'", delegate
							{
								if (d == null)
								{
									act();
								}
								else
								{
									act();
									GoDataChanged(d);
									OnProjectOpenned(d);
									if (!string.IsNullOrEmpty(CommandModeArgument))
									{
										ideaLogger.LogInformation($"Application {SharedAppData.ApplicationName} runs in command mode - {CommandModeArgument}");
										OnCustomCommand();
									}
								}
							});
						});
					});
				});
			}
		}

		/// <summary>
		/// Returning false stops the open before any model is built or any progress dialog appears.
		/// </summary>
		protected virtual bool CheckData(D data)
		{
			return true;
		}

		protected virtual void OnCustomCommand()
		{
		}

		/// <summary>
		/// The first argument is the program path, so switches are looked for only when more than
		/// one argument exists. "-UITEST" or "-CMD:" turn off the recovery prompt. For example,
		/// "-CMD:export" gives "export" after the 5-character prefix, and "-OUTDIR:C:\out" gives
		/// "C:\out" after 8 characters.
		/// </summary>
		protected void CanBeOpenTemp(Action LastAction)
		{
			bool flag = false;
			string[] commandLineArgs = Environment.GetCommandLineArgs();
			if (commandLineArgs.Length > 1)
			{
				if (commandLineArgs.Any((string s) => s.Equals("-UITEST", StringComparison.OrdinalIgnoreCase)))
				{
					flag = true;
				}
				string text = commandLineArgs.FirstOrDefault((string s) => s.StartsWith("-CMD:", StringComparison.InvariantCultureIgnoreCase));
				if (!string.IsNullOrEmpty(text))
				{
					flag = true;
					CommandModeArgument = text.Substring(5);
					string outDirArg = commandLineArgs.FirstOrDefault((string s) => s.StartsWith("-OUTDIR:", StringComparison.InvariantCultureIgnoreCase));
					if (!string.IsNullOrEmpty(outDirArg))
					{
						CommandOutputDir = outDirArg.Substring(8);
					}
				}
			}
			// IsUnsavedDataTemp has side effects: it moves an orphaned snapshot onto this
			// process's name and adopts its temp folder. That is why it runs only when the prompt
			// is allowed.
			if (!flag && IsUnsavedDataTemp())
			{
				// Yes restores the snapshot and skips LastAction. No deletes the snapshot and its
				// folder and then runs LastAction. Cancel does nothing.
				MessageDialog.YesNoCancel(Properties.Resources.MsgTitleNewData, Properties.Resources.QueryNewData, MessageDesign.Information, delegate(bool? res)
				{
					try
					{
						ideaLogger.LogInformation("Data recovery callback");
						if (res.HasValue)
						{
							if (res.Value)
							{
								D val = DataOpen(fromTemp: true);
								if (val != null)
								{
									myDalModel.CreateModel("direct", val, delegate(D d)
									{
										InitializeAppSettings();
										GoDataChanged(d, isFromRecovery: true);
										// Must come after GoDataChanged, because OnDataChanged
										// clears IsTempSaved. Recovered data has never been saved
										// to its real file.
										IsTempSaved = true;
									});
								}
							}
							else
							{
								DeleteDataTemp(myPID, dirTemp: true);
								LastAction();
							}
						}
					}
					catch (Exception exception)
					{
						ideaLogger.LogError("Data recovery callback failed", exception);
						throw;
					}
				});
			}
			else
			{
				LastAction();
			}
		}

		/// <summary>
		/// Plug-ins must first agree to close, and the active plug-in then flushes its temp data
		/// before the save dialog opens.
		/// </summary>
		public void SaveAsProject()
		{
			PlugInAdmin.CanClose(delegate(bool bClose)
			{
				if (bClose)
				{
					PlugInSaveDataTemp(delegate
					{
						try
						{
							DataSave(DataProvider.Data, myFileName, isDlg: true);
						}
						catch (Exception ex)
						{
							MessageDialog.MessageTreadSafe(Properties.Resources.FileErrMsg, ex.Message, MessageDesign.Error);
						}
					});
				}
			});
		}

		/// <summary>
		/// Three outcomes. Command mode without automation passes true with no prompt. A prompt
		/// appears only when unsaved changes exist and either automation is on or a snapshot file
		/// exists. Otherwise true is passed at once. In the prompt, Yes saves and passes the save
		/// result, No discards and passes true, and Cancel passes false.
		/// </summary>
		private void CanBeSaveTemp(Action<bool> callback)
		{
			if (!IsAutomationMode && !string.IsNullOrEmpty(CommandModeArgument))
			{
				ideaLogger.LogTrace("Calling callback(true)...");
				callback(obj: true);
				ideaLogger.LogTrace("Callback finished.");
			}
			else if ((IsAutomationMode || IsDataTemp(myPID)) && IsTempSaved)
			{
				ideaLogger.LogInformation("Showing 'No saved project dialog'...");
				MessageDialog.YesNoCancel(Properties.Resources.MsgTitleCloseData, Properties.Resources.QuerySaveData, MessageDesign.Warning, delegate(bool? res)
				{
					ideaLogger.LogInformation("User responded '" + (res.HasValue ? (res.Value ? "Yes" : "No") : "Cancel") + "'.");
					try
					{
						if (!res.HasValue)
						{
							ideaLogger.LogTrace("Calling callback(false)...");
							callback(obj: false);
							ideaLogger.LogTrace("Callback finished.");
						}
						else if (res.Value)
						{
							ideaLogger.LogInformation("Saving data...");
							PlugInSaveDataTemp(delegate
							{
								DataSave(DataProvider.Data, myFileName, isDlg: false, delegate(bool b)
								{
									// NotifyAutomation runs before the callback, so automation
									// hears about the save before closing continues.
									NotifyAutomation();
									ideaLogger.LogTrace($"Calling callback({b})...");
									callback(obj: b);
									ideaLogger.LogTrace("Callback finished.");
								});
							});
							ideaLogger.LogDebug("Data saved.");
						}
						else
						{
							ideaLogger.LogTrace("Calling callback(true)...");
							callback(obj: true);
							ideaLogger.LogTrace("Callback finished.");
						}
					}
					catch (Exception exception)
					{
						ideaLogger.LogError("Application close callback failed", exception);
						throw;
					}
				});
			}
			else
			{
				ideaLogger.LogTrace("Calling callback(true)...");
				callback(obj: true);
				ideaLogger.LogTrace("Callback finished.");
			}
		}

		protected virtual void NotifyAutomation()
		{
		}

		/// <summary>
		/// With an active plug-in, the chain waits for that plug-in's SaveTempData to finish.
		/// Without one, it continues at once. Both routes pass through OnPluginSaveDataTemp.
		/// </summary>
		private void PlugInSaveDataTemp(Action callback)
		{
			IPlugIn plugIn = PlugInAdmin?.ActualPlugIn;
			if (plugIn != null)
			{
				plugIn.SaveTempData(svrNotifier: true, delegate
				{
					OnPluginSaveDataTemp(callback);
				});
			}
			else
			{
				OnPluginSaveDataTemp(callback);
			}
		}

		/// <summary>
		/// Overrides may add steps, but they must still call callback, or the save or close chain
		/// stops here.
		/// </summary>
		protected virtual void OnPluginSaveDataTemp(Action callback)
		{
			if (callback != null)
			{
				callback();
			}
		}

		/// <summary>
		/// When PlugInAdmin is null, nothing runs, including callback. Idle stops before plug-ins
		/// are released, and the model closes before OnProjectClosed. ReleasePGAdmin comes last, so
		/// the admin's handlers are still attached while OnDataChanged(null) runs.
		/// </summary>
		public void CloseProject(Action<bool> callback = null)
		{
			PlugInAdmin?.CanClose(delegate(bool bClose)
			{
				if (bClose)
				{
					CanBeSaveTemp(delegate(bool b)
					{
						if (b)
						{
							ideaLogger.LogTrace("Stopping idle...");
							IdleStop();
							ideaLogger.LogTrace("Idle is stopped.");
							ReleasePlugins(delegate
							{
								myDalModel.Close(delegate
								{
									ideaLogger.LogTrace("Closing project ...");
									OnProjectClosed();
									ideaLogger.LogTrace("Project closed.");
									ideaLogger.LogTrace("Releasing PG admin...");
									ReleasePGAdmin();
									ideaLogger.LogTrace("PG admin released.");
									if (callback != null)
									{
										ideaLogger.LogTrace("Callback true.");
										callback(obj: true);
									}
								});
							});
						}
						else if (callback != null)
						{
							ideaLogger.LogTrace("Callback false.");
							callback(obj: false);
						}
					});
				}
				else if (callback != null)
				{
					ideaLogger.LogTrace("Callback false.");
					callback(obj: false);
				}
			});
		}

		/// <summary>
		/// Closes every plug-in and continues only from the admin's completion callback.
		/// </summary>
		protected virtual void ReleasePlugins(Action callback)
		{
			PlugInAdmin.Close(all: true, delegate
			{
				if (callback != null)
				{
					callback();
				}
			});
		}

		/// <summary>
		/// Removes the three handlers that GoDataChanged attached, then disposes the admin. The
		/// next non-null GoDataChanged creates a new one.
		/// </summary>
		protected void ReleasePGAdmin()
		{
			if (PlugInAdmin != null)
			{
				PlugInAdmin.OnChangedData -= myPlugInAdmin_OnChangedData;
				PlugInAdmin.OnChangedActualPlugIn -= OnChangedActualPlugIn;
				PlugInAdmin.OnChangedActualTask -= OnChangedActualTaskPlugIn;
				PlugInAdmin.Dispose();
				PlugInAdmin = null;
			}
		}

		private void myPlugInAdmin_OnChangedData(IPlugIn sender, TypeChanged typeChange)
		{
			PluginOnChangedData(sender, typeChange);
		}

		/// <summary>
		/// TypeChanged is tested as bit flags. None or the Save bit writes a snapshot, and the
		/// RefreshUI bit refreshes buttons, so Save|RefreshUI does both and RefreshUI alone only
		/// refreshes.
		/// </summary>
		protected virtual void PluginOnChangedData(IPlugIn sender, TypeChanged typeChange)
		{
			if (typeChange == TypeChanged.None || (typeChange & TypeChanged.Save) != TypeChanged.None)
			{
				TempDataSave();
			}
			if ((typeChange & TypeChanged.RefreshUI) != TypeChanged.None)
			{
				UiButttonEnableRefresh();
			}
		}

		/// <summary>
		/// If no project was recorded, the singleton is looked up, so a singleton project is closed
		/// even when this controller did not open it. The project is told not to delete its folder.
		/// Cleanup then falls to DeleteDataTemp through GoDataChanged(null), which removes only
		/// myTempDir, so a project opened from a folder keeps that folder.
		/// </summary>
		private void OnProjectClosed()
		{
			CloseSharedRepositories();
			if (dataStorage != null)
			{
				dataStorage.Close();
			}
			if (!IsIdeaProject)
			{
				myIdeaProject = IdeaProjectSingleton.IdeaProject;
			}
			if (IsIdeaProject)
			{
				myIdeaProject.DeleteTempDirOnClose = false;
				myIdeaProject.Close();
				IdeaProjectSingleton.Clean();
				myIdeaProject = null;
			}
			GoDataChanged(null);
		}

		/// <summary>
		/// Taken from IdeaProjectSingleton by OpenIdeaFile or SaveFileCheckModelerData. Non-null
		/// means a packed or folder project is in use.
		/// </summary>
		protected IIdeaProject myIdeaProject
		{
			get;
			set;
		}

		public bool IsIdeaProject => myIdeaProject != null;

		/// <summary>
		/// DataOpen resets it on each open, and OpenIdeaFile sets it for names without an
		/// extension. While it is true, DataSave always writes into that folder.
		/// </summary>
		public bool IsProjectFromDir
		{
			get;
			set;
		}

		/// <summary>
		/// Errors from deleting the folder, such as locked files, are swallowed, but a failing
		/// File.Delete propagates. IsTempSaved is cleared in every case that returns normally.
		/// </summary>
		private void DeleteDataTemp(int pid, bool dirTemp)
		{
			if (IsDataTemp(pid))
			{
				File.Delete(TempFileName(pid));
			}
			if (dirTemp && Directory.Exists(myTempDir))
			{
				try
				{
					Directory.Delete(myTempDir, recursive: true);
				}
				catch (Exception)
				{
				}
			}
			IsTempSaved = false;
		}

		/// <summary>
		/// Creates the temp root when missing, which IsUnsavedDataTemp relies on to list files.
		/// Process id 4242 with an XML extension of ".xyz" gives "4242.xyzBIN".
		/// </summary>
		private string TempFileName(int pid)
		{
			string text = SettingsStorage.TempWsDir();
			if (!Directory.Exists(text))
			{
				Directory.CreateDirectory(text);
			}
			return Path.Combine(text, GetFileTempName(pid));
		}

		/// <summary>
		/// Returns null while no project is loaded.
		/// </summary>
		protected string GetRootTempDirectory()
		{
			if (IsExistData)
			{
				return myTempDir;
			}
			return null;
		}

		/// <summary>
		/// Moves the model's ProjectDir beneath the folder named by the new Guid. Recovery calls it
		/// with the Guid stored in a snapshot. An unexpected path is only logged.
		/// </summary>
		protected void SetTempDirID(Guid newID)
		{
			myTempDirID = newID;
			myTempDir = Path.Combine(SettingsStorage.TempWsDir(), myTempDirID.ToString());
			myDalModel.ProjectDir = Path.Combine(myTempDir, DefaultFileNames.ProjectDir);
			if (!myDalModel.ProjectDir.Contains("TempWS"))
			{
				ideaLogger.LogWarning("Unexpected project folder '" + myDalModel.ProjectDir + "'");
			}
		}

		public string GetArchivDirectory()
		{
			return Path.Combine(myTempDir, "Archiv");
		}

		private string GetFileTempName(int pid)
		{
			return pid + GetFileTempExt();
		}

		private string GetFileTempExt()
		{
			return XmlFileExtension + "BIN";
		}

		/// <summary>
		/// Location of the modeler data inside a project folder: ProjectDir, then
		/// DefaultFileNames.ModelerDataDirectory, then "Data" plus the XML extension.
		/// </summary>
		private string GetFileCheckModelerName()
		{
			return Path.Combine(myDalModel.ProjectDir, DefaultFileNames.ModelerDataDirectory, "Data" + XmlFileExtension);
		}

		/// <summary>
		/// A snapshot is orphaned when no running process with this program's name has its id.
		/// "4242.xyzBIN" splits into "4242" and "xyzBIN". The first orphan is moved onto this
		/// process's snapshot name, and its TempDirID is adopted. Read-only files are skipped, and
		/// any exception, such as the target name already existing, ends the scan with false.
		/// </summary>
		protected bool IsUnsavedDataTemp()
		{
			FileInfo fileInfo = new FileInfo(TempFileName(myPID));
			FileInfo[] files = fileInfo.Directory.GetFiles("*" + GetFileTempExt());
			if (files.Length == 0)
			{
				return false;
			}
			Process[] processesByName = Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName);
			foreach (FileInfo fileInfo2 in files)
			{
				try
				{
					if (fileInfo2.IsReadOnly)
					{
						continue;
					}
					string[] array = fileInfo2.Name.Split('.');
					if (array.Length == 2)
					{
						int pid = int.Parse(array[0]);
						// This process's own snapshot always finds itself among the running
						// processes, so it is never treated as orphaned.
						Process process = ((processesByName.Length != 0) ? processesByName.FirstOrDefault((Process it) => it.Id == pid) : null);
						if (process == null)
						{
							File.Move(fileInfo2.FullName, fileInfo.FullName);
							using (FileStream stream = new FileStream(fileInfo.FullName, FileMode.Open))
							{
								TempData tempData = DataSerializer<TempData>.ReadBIN(stream);
								SetTempDirID(tempData.TempDirID);
							}
							return true;
						}
					}
				}
				catch (Exception)
				{
					return false;
				}
			}
			return false;
		}

		private bool IsDataTemp(int pid)
		{
			return File.Exists(TempFileName(pid));
		}

		/// <summary>
		/// Opens from the snapshot, from a dialog (cancel returns default), or from the given path.
		/// Packed files and extensionless folder names go to OpenIdeaFile, and everything else is
		/// read as a stream. The snapshot's own extension parses as no, so it takes the stream
		/// route. Errors are logged and shown, and the method returns default.
		/// </summary>
		private D DataOpen(bool fromTemp, string filename = null)
		{
			IsProjectFromDir = false;
			D result = default(D);
			if (fromTemp)
			{
				filename = TempFileName(myPID);
			}
			else if (filename == null)
			{
				OpenFileDialog openFileDialog = new OpenFileDialog();
				openFileDialog.Filter = ModelerDataFilter(isOpen: true);
				openFileDialog.AddExtension = true;
				openFileDialog.RestoreDirectory = true;
				if (!string.IsNullOrWhiteSpace(ProjectDirectoryPath))
				{
					if (!Directory.Exists(ProjectDirectoryPath))
					{
						Directory.CreateDirectory(ProjectDirectoryPath);
					}
					openFileDialog.InitialDirectory = ProjectDirectoryPath;
					if (!openFileDialog.ShowDialog().Value)
					{
						return default(D);
					}
				}
				else
				{
					openFileDialog.InitialDirectory = DocumentDir();
					SettingsDataControllerBase mainSettings = MainSettings;
					if (mainSettings != null)
					{
						if (Directory.Exists(mainSettings.ActDir))
						{
							openFileDialog.InitialDirectory = mainSettings.ActDir;
						}
					}
					else
					{
						string text = DocumentDir();
						if (!Directory.Exists(text))
						{
							Directory.CreateDirectory(text);
						}
						openFileDialog.InitialDirectory = text;
					}
					if (!openFileDialog.ShowDialog().Value)
					{
						return default(D);
					}
				}
				filename = openFileDialog.FileName;
				// Remembers the chosen folder so that the next dialog starts there.
				MainSettings = new SettingsDataControllerBase
				{
					ActDir = new FileInfo(filename).DirectoryName
				};
			}
			try
			{
				ExtType extType = ParseExtType(filename);
				if (extType == ExtType.ideaInDir || (extType == ExtType.idea && !fromTemp))
				{
					result = OpenIdeaFile(filename);
					if (result != null)
					{
						// A folder project keeps an empty file name, so a later save never takes
						// it for a packed file.
						myFileName = ((extType != ExtType.ideaInDir) ? filename : string.Empty);
					}
				}
				else
				{
					using (FileStream stream = new FileStream(filename, FileMode.Open))
					{
						if (fromTemp)
						{
							// Restores the file name and the temp folder Guid stored in the
							// snapshot, which reconnects the recovered data to its old project
							// folder.
							TempData tempData = DataSerializer<TempData>.ReadBIN(stream);
							result = tempData.Data;
							myFileName = tempData.FileName;
							SetTempDirID(tempData.TempDirID);
						}
						else
						{
							result = DataSerializer<D>.ReadXML(stream);
							myFileName = filename;
						}
						stream.Close();
					}
				}
				OnChangedProjectFilePath();
			}
			catch (Exception ex)
			{
				ideaLogger.LogError($"Application {SharedAppData.ApplicationName} failed open file '{filename}'", ex);
				MessageDialog.MessageTreadSafe(Properties.Resources.MsgTitleReadData, ex.Message, MessageDesign.Error);
			}
			return result;
		}

		protected virtual void OnChangedProjectFilePath()
		{
		}

		/// <summary>
		/// Returns default without any message when the singleton project is null. A folder is
		/// opened in place, while a packed file is extracted into ProjectDir and added to recent
		/// files unless the app runs in DesignServer mode. On any failure, the project is closed
		/// with temp deletion enabled, the singleton is cleaned and the error is shown.
		/// </summary>
		private D OpenIdeaFile(string filename)
		{
			D result = default(D);
			try
			{
				ideaLogger.LogDebug("Openning project file '" + filename + "'.");
				myIdeaProject = IdeaProjectSingleton.IdeaProject;
				if (myIdeaProject != null)
				{
					if (!string.IsNullOrEmpty(filename) && string.IsNullOrEmpty(Path.GetExtension(filename)))
					{
						IsProjectFromDir = true;
					}
					if (IsProjectFromDir)
					{
						myDalModel.ProjectDir = filename;
						myIdeaProject.OpenProjectFromDir(myDalModel.ProjectDir);
						CheckStructuralModelVersion(myIdeaProject.ServiceInputParam);
					}
					else
					{
						myIdeaProject.ExtractProjectToDir(filename, myDalModel.ProjectDir);
						CheckStructuralModelVersion(myIdeaProject.ServiceInputParam);
						if (!SharedAppData.IsAppUserMode(AppUserModeType.DesignServer))
						{
							recentFileManager.AddRecord(filename, WsApp.ApplicationCode);
						}
					}
					// Only packed files are checked. A non-null Test() message aborts the open. A
					// non-empty Archiv Guid loads the sibling ".Archiv" file, and the extracted
					// archive is discarded when its Guid differs from the project's, so an archive
					// from another save is not used.
					VerifyData verifyData = DataSerializer<VerifyData>.ReadXML(Path.Combine(myDalModel.ProjectDir, "Verification.xml"));
					if (!IsProjectFromDir && verifyData != null)
					{
						string text = verifyData.Test();
						if (text != null)
						{
							throw new Exception(text);
						}
						if (!verifyData.Archiv.Equals(Guid.Empty))
						{
							string archiveFile = filename + ".Archiv";
							if (File.Exists(archiveFile))
							{
								ProjectExtractor projectExtractor = new ProjectExtractor();
								projectExtractor.Extract(archiveFile, GetArchivDirectory());
								VerifyData verifyData2 = DataSerializer<VerifyData>.ReadXML(Path.Combine(GetArchivDirectory(), "Verification.xml"));
								if (verifyData2 != null && verifyData.Archiv != verifyData2.Archiv)
								{
									Directory.Delete(GetArchivDirectory(), recursive: true);
								}
							}
						}
					}
					using (FileStream stream = new FileStream(GetFileCheckModelerName(), FileMode.Open))
					{
						result = DataSerializer<D>.ReadXML(stream);
						stream.Close();
					}
					CheckModellerDataVersion(result);
				}
			}
			catch (Exception ex)
			{
				ideaLogger.LogWarning("Openning of project failed", ex);
				if (IsIdeaProject)
				{
					myIdeaProject.DeleteTempDirOnClose = true;
					myIdeaProject.Close();
					IdeaProjectSingleton.Clean();
					myIdeaProject = null;
				}
				result = default(D);
				using (new InvisibleWpfWindowHelper())
				{
					MessageDialog.Error(ex.Message);
				}
			}
			return result;
		}

		/// <summary>
		/// When no project exists yet, the singleton is fetched, and it gets a new project in
		/// ProjectDir if it has no service input. Errors from that step are shown, but the XML is
		/// still written, with its folder created first.
		/// </summary>
		protected void SaveFileCheckModelerData(D data)
		{
			if (myIdeaProject == null)
			{
				try
				{
					myIdeaProject = IdeaProjectSingleton.IdeaProject;
					if (myIdeaProject != null && myIdeaProject.ServiceInputParam == null)
					{
						myIdeaProject.New(myDalModel.ProjectDir);
					}
				}
				catch (Exception ex)
				{
					MessageDialog.MessageTreadSafe(Properties.Resources.MsgTitleWriteData, ex.Message, MessageDesign.Error);
				}
			}
			string fileCheckModelerName = GetFileCheckModelerName();
			string directoryName = Path.GetDirectoryName(fileCheckModelerName);
			if (!Directory.Exists(directoryName))
			{
				Directory.CreateDirectory(directoryName);
			}
			DataSerializer<D>.WriteXML(fileCheckModelerName, data);
		}

		/// <summary>
		/// Same chain as SaveAsProject but without a forced dialog. An empty file name still leads
		/// DataSave to a dialog.
		/// </summary>
		public void SaveProject()
		{
			PlugInAdmin.CanClose(delegate(bool bClose)
			{
				if (bClose)
				{
					PlugInSaveDataTemp(delegate
					{
						try
						{
							DataSave(DataProvider.Data, myFileName, isDlg: false);
						}
						catch (Exception ex)
						{
							MessageDialog.MessageTreadSafe(Properties.Resources.FileErrMsg, ex.Message, MessageDesign.Error);
						}
					});
				}
			});
		}

		/// <summary>
		/// Folder projects always save in place. An empty name becomes the data's DefaultName when
		/// it has one. A null name without a dialog means the snapshot, marked by flag. A dialog is
		/// shown for Save As or a still-empty name. A save dialog that is cancelled reports false.
		/// </summary>
		protected void DataSave(D data, string filename, bool isDlg, Action<bool> callback = null)
		{
			if (IsProjectFromDir)
			{
				SaveToDir(string.Empty, data);
				if (callback != null)
				{
					callback(obj: true);
				}
				return;
			}
			// Together these two tests mean the filename is exactly "".
			if (filename != null && string.IsNullOrEmpty(filename) && data is IDefaultSaveName)
			{
				filename = ((IDefaultSaveName)data).DefaultName;
			}
			bool flag = false;
			if (!isDlg && filename == null)
			{
				filename = TempFileName(myPID);
				flag = true;
			}
			if (isDlg || filename == "")
			{
				// The suggested name keeps only the base name with the packed extension, so
				// "C:\p\model.xyz" is offered as "model" plus BinFileExtension. The folder comes
				// from InitialDirectory.
				if (filename != "" && ParseExtType(filename) != ExtType.idea)
				{
					filename = Path.GetFileNameWithoutExtension(filename) + BinFileExtension;
				}
				SaveFileDialog saveFileDialog = new SaveFileDialog();
				saveFileDialog.Filter = ModelerDataFilter();
				saveFileDialog.AddExtension = true;
				saveFileDialog.RestoreDirectory = true;
				saveFileDialog.FileName = Path.GetFileName(filename);
				saveFileDialog.Title = Properties.Resources.QuerySaveDlg;
				if (!string.IsNullOrWhiteSpace(ProjectDirectoryPath))
				{
					if (!Directory.Exists(ProjectDirectoryPath))
					{
						Directory.CreateDirectory(ProjectDirectoryPath);
					}
					saveFileDialog.InitialDirectory = ProjectDirectoryPath;
					if (!saveFileDialog.ShowDialog().Value)
					{
						if (callback != null)
						{
							callback(obj: false);
						}
						return;
					}
					filename = saveFileDialog.FileName;
				}
				else
				{
					SettingsDataControllerBase mainSettings = MainSettings;
					if (mainSettings != null)
					{
						if (Directory.Exists(mainSettings.ActDir))
						{
							saveFileDialog.InitialDirectory = mainSettings.ActDir;
						}
					}
					else
					{
						string text = DocumentDir();
						if (!Directory.Exists(text))
						{
							Directory.CreateDirectory(text);
						}
						saveFileDialog.InitialDirectory = text;
					}
					if (!saveFileDialog.ShowDialog().Value)
					{
						if (callback != null)
						{
							callback(obj: false);
						}
						return;
					}
					filename = saveFileDialog.FileName;
				}
				MainSettings = new SettingsDataControllerBase
				{
					ActDir = new FileInfo(filename).DirectoryName
				};
			}
			try
			{
				// The snapshot always takes the second branch, because flag is set, even though
				// its extension does not parse as ws.
				if (ParseExtType(filename) != ExtType.ws && !flag)
				{
					SaveIdeaFile(filename, data);
					myFileName = filename;
					// The recursive call with a null name refreshes the snapshot so that recovery
					// holds the new file name. The next line then clears the unsaved state that
					// this call set.
					DataSave(data, null, isDlg: false);
					IsTempSaved = false;
					OnChangedProjectFilePath();
				}
				else
				{
					if (!flag && !isDlg)
					{
						// A save to the XML format without a dialog asks for confirmation first.
						// The callback receives the user's choice, and the method returns early so
						// that the callback is not called twice.
						string saveWarning = string.Format(Properties.Resources.WSDataSave, XmlFileExtension, BinFileExtension);
						MessageDialog.OKCancel(Properties.Resources.WarningH, saveWarning, MessageDesign.Warning, delegate(bool? res)
						{
							bool confirmed = res.HasValue && res.Value;
							if (confirmed)
							{
								SaveWsFile(data, filename, toTemp: false);
							}
							if (callback != null)
							{
								callback(confirmed);
							}
						});
						return;
					}
					SaveWsFile(data, filename, flag);
					IsTempSaved = true;
				}
			}
			catch (Exception ex)
			{
				ideaLogger.LogError("Saving of the project failed", ex);
				MessageDialog.MessageTreadSafe(Properties.Resources.MsgTitleWriteData, ex.Message, MessageDesign.Error);
				if (callback != null)
				{
					callback(obj: false);
				}
				return;
			}
			if (callback != null)
			{
				callback(obj: true);
			}
		}

		/// <summary>
		/// FileMode.Create truncates an existing file. Errors are shown here and not rethrown, so
		/// DataSave still reports success to its callback.
		/// </summary>
		private void SaveWsFile(D data, string filename, bool toTemp)
		{
			try
			{
				using (FileStream stream = new FileStream(filename, FileMode.Create))
				{
					if (toTemp)
					{
						// Stores the current file name and the temp folder Guid next to the data,
						// which is what DataOpen and IsUnsavedDataTemp read back.
						TempData serobj = new TempData
						{
							FileName = myFileName,
							Data = data,
							TempDirID = myTempDirID
						};
						DataSerializer<TempData>.WriteBIN(stream, serobj);
					}
					else
					{
						DataSerializer<D>.WriteXML(stream, data);
						myFileName = filename;
						// Refreshes the snapshot with the new file name. It writes a different
						// file, so this stream stays open meanwhile.
						DataSave(data, null, isDlg: false);
						OnChangedProjectFilePath();
					}
					stream.Close();
					if (!toTemp)
					{
						IsTempSaved = false;
					}
				}
			}
			catch (Exception ex)
			{
				MessageDialog.MessageTreadSafe(Properties.Resources.MsgTitleWriteData, ex.Message, MessageDesign.Error);
			}
		}

		/// <summary>
		/// Writes the modeler data and, for a project, the verification file straight into the open
		/// folder.
		/// </summary>
		private void SaveToDir(string filename, D data)
		{
			SaveFileCheckModelerData(data);
			if (myIdeaProject != null)
			{
				SaveVerifyData();
			}
		}

		/// <summary>
		/// The modeler data is written first, so that a project exists before SaveAs packs it. The
		/// archive is compressed beside the packed file only when SaveVerifyData issued a non-empty
		/// Archiv Guid.
		/// </summary>
		private void SaveIdeaFile(string filename, D data)
		{
			SaveFileCheckModelerData(data);
			if (myIdeaProject != null)
			{
				VerifyData verifyData = SaveVerifyData();
				if (!string.IsNullOrEmpty(filename))
				{
					if (!SharedAppData.IsAppUserMode(AppUserModeType.DesignServer))
					{
						recentFileManager.AddRecord(filename, WsApp.ApplicationCode);
					}
					myIdeaProject.SaveAs(filename);
					if (!verifyData.Archiv.Equals(Guid.Empty))
					{
						string isFileName = filename + ".Archiv";
						ProjectCompressor projectCompressor = new ProjectCompressor();
						projectCompressor.Compress(GetArchivDirectory(), isFileName);
					}
				}
			}
		}

		/// <summary>
		/// A new Archiv Guid is issued only when an Archiv folder exists. It is written into both
		/// the archive and the project, and OpenIdeaFile later keeps the archive only when the two
		/// match.
		/// </summary>
		private VerifyData SaveVerifyData()
		{
			VerifyData data = VerifyData.Default;
			string archivDirectory = GetArchivDirectory();
			if (Directory.Exists(archivDirectory))
			{
				data.Archiv = Guid.NewGuid();
				DataSerializer<VerifyData>.WriteXML(Path.Combine(archivDirectory, "Verification.xml"), data);
			}
			DataSerializer<VerifyData>.WriteXML(Path.Combine(myDalModel.ProjectDir, "Verification.xml"), data);
			return data;
		}

		protected virtual void CheckModellerDataVersion(D modellerData)
		{
		}

		/// <summary>
		/// A database without its manifest is rejected. The module version comes from the manifest,
		/// and a missing entry counts as 0. A version above 27 is rejected, so 28 fails while 27
		/// opens.
		/// </summary>
		private void CheckStructuralModelVersion(IServiceInputParam serviceInputParam)
		{
			if (serviceInputParam != null)
			{
				string structModelPath = DefaultFileNames.GetStructModelPath(serviceInputParam.StructModelWorkingDirectory);
				string manifestFullPathName = DatabaseManifest.GetManifestFullPathName(structModelPath);
				bool databaseExists = File.Exists(structModelPath);
				bool manifestExists = File.Exists(manifestFullPathName);
				if (databaseExists && !manifestExists)
				{
					throw new ArgumentException($"Can not open database {structModelPath} without its manifest");
				}
				if (manifestExists)
				{
					DatabaseManifest databaseManifest = DatabaseManifest.GetManifestForDatabase(structModelPath);
					int result = 0;
					if (!databaseManifest.IsModule("IdeaStructuralModel", out result))
					{
						result = 0;
					}
					if (27 < result)
					{
						string arg = Assembly.GetExecutingAssembly().GetName().Version.ToString();
						string arg2 = ((databaseManifest.AssemblyVersion == null) ? Properties.Resources.NotSetVersion : databaseManifest.AssemblyVersion);
						throw new IdeaException(string.Format(Properties.Resources.ErrorNewerProjectVersionMsg, arg2, arg));
					}
				}
			}
		}

		/// <summary>
		/// Each read and each write goes to SettingsStorage under SharedAppData.SubApp, and
		/// assigning null is ignored. It holds the last folder used in a dialog.
		/// </summary>
		internal SettingsDataControllerBase MainSettings
		{
			get
			{
				return SettingsStorage.ReadData<SettingsDataControllerBase>(SharedAppData.SubApp);
			}
			set
			{
				if (value != null)
				{
					SettingsStorage.WriteData(value, SharedAppData.SubApp);
				}
			}
		}

		private void InitRecenFileManager()
		{
			recentFileManager = RecentFilesManager.Instance;
		}

		protected bool IsDataStorageEnabled
		{
			get
			{
				return isDataStorageEnabled;
			}
			set
			{
				isDataStorageEnabled = value;
			}
		}

		/// <summary>
		/// Save As to storage needs storage enabled and resolved, no pending service wait, and
		/// loaded data.
		/// </summary>
		protected bool CanDataStorageSaveAs
		{
			get
			{
				if (IsDataStorageEnabled && dataStorage != null && !dataStorage.IsWaitingForService)
				{
					return IsExistData;
				}
				return false;
			}
		}

		/// <summary>
		/// Additionally needs a project that is already open in storage and unsaved changes.
		/// </summary>
		protected bool CanDataStorageSave
		{
			get
			{
				if (IsDataStorageEnabled && dataStorage != null && !dataStorage.IsWaitingForService && IsExistData && dataStorage.IsProjOpen)
				{
					return IsTempSaved;
				}
				return false;
			}
		}

		/// <summary>
		/// Opening from storage is offered only while no project is loaded.
		/// </summary>
		protected bool CanDataStorageOpen
		{
			get
			{
				if (IsDataStorageEnabled && dataStorage != null && !dataStorage.IsWaitingForService)
				{
					return !IsExistData;
				}
				return false;
			}
		}

		/// <summary>
		/// Buttons refresh at once and again when the asynchronous answer arrives on the UI thread.
		/// The answer is dropped when no Application exists.
		/// </summary>
		protected void InitDataStorage()
		{
			if (myContainer.IsRegistered<SyneLin.WsBase.IDataStorageWs>())
			{
				dataStorage = myContainer.Resolve<SyneLin.WsBase.IDataStorageWs>();
				dataStorage.GetIsEnableAsync(delegate(bool isEnabled)
				{
					if (Application.Current != null)
					{
						Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate
						{
							IsDataStorageEnabled = isEnabled;
							UiButttonEnableRefresh();
						});
					}
				});
				UiButttonEnableRefresh();
			}
		}

		protected void ReleaseDataStorage()
		{
			if (dataStorage != null)
			{
				((IDisposable)dataStorage).Dispose();
				dataStorage = null;
			}
		}

		/// <summary>
		/// Every failure path, and success, re-enables storage through
		/// RaiseCanExecuteChangedThreadSafe(true). A non-zero result code means failure. On
		/// success, the returned id becomes the storage's opened project, and only then is callback
		/// invoked.
		/// </summary>
		protected void DataStorageSaveAs(Action callback = null)
		{
			PlugInAdmin.CanClose(delegate(bool bClose)
			{
				if (!bClose)
				{
					RaiseCanExecuteChangedThreadSafe(isEnabled: true);
					return;
				}
				dataStorage.GetNewProjDescriptionAsync(WsApp.ApplicationCode, string.Empty, delegate(StorageActionResult r)
				{
					if (r.Code != 0)
					{
						RaiseCanExecuteChangedThreadSafe(isEnabled: true);
						return;
					}
					PlugInSaveDataTemp(delegate
					{
						DataProvider.SaveAsToStorage(r.Result.ToString(), delegate(string openProjId)
						{
							dataStorage.OpenedProjectId = openProjId;
							RaiseCanExecuteChangedThreadSafe(isEnabled: true);
							if (callback != null)
							{
								callback();
							}
						});
					});
				});
			});
		}

		/// <summary>
		/// Falls back to Save As when no storage project is open yet.
		/// </summary>
		protected void DataStorageSave(Action callback = null)
		{
			if (!dataStorage.IsProjOpen)
			{
				DataStorageSaveAs(callback);
			}
			else
			{
				PlugInAdmin.CanClose(delegate(bool bClose)
				{
					if (!bClose)
					{
						RaiseCanExecuteChangedThreadSafe(isEnabled: true);
						return;
					}
					PlugInSaveDataTemp(delegate
					{
						DataProvider.SaveToStorage(delegate(string openProjId)
						{
							RaiseCanExecuteChangedThreadSafe(isEnabled: true);
							if (callback != null)
							{
								callback();
							}
						});
					});
				});
			}
		}

		/// <summary>
		/// Both overloads finish in OnDataOperationFinished on completion.
		/// </summary>
		protected void DataStorageOpen()
		{
			dataStorage.OpenProjectAsync(WsApp.ApplicationCode, OnDataOperationFinished);
		}

		public void DataStorageOpen(long projectId)
		{
			dataStorage.OpenProjectAsync(projectId, OnDataOperationFinished);
		}

		/// <summary>
		/// Serializes the current data as XML into memory and returns the whole buffer as a byte
		/// array.
		/// </summary>
		protected byte[] WriteProjectToByteArray()
		{
			MemoryStream memoryStream = null;
			try
			{
				memoryStream = new MemoryStream();
				DataSerializer<D>.WriteXML(memoryStream, DataProvider.Data);
				memoryStream.Position = 0L;
				return memoryStream.ToArray();
			}
			finally
			{
				if (memoryStream != null)
				{
					memoryStream.Close();
					memoryStream.Dispose();
					memoryStream = null;
				}
			}
		}

		/// <summary>
		/// Moves the state change onto the UI thread and refreshes buttons and the window title.
		/// Nothing happens when no Application exists.
		/// </summary>
		private void RaiseCanExecuteChangedThreadSafe(bool isEnabled)
		{
			if (Application.Current != null)
			{
				Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate
				{
					IsDataStorageEnabled = isEnabled;
					UiButttonEnableRefresh();
					WriteMainWindowTitle();
				});
			}
		}

		/// <summary>
		/// A non-zero result code only refreshes buttons. Otherwise the model is built from the
		/// storage project id, and OpenedProjectId is recorded before the result is checked. On
		/// success, the local snapshot is dropped, and IsTempSaved is set after GoDataChanged,
		/// because OnDataChanged clears it.
		/// </summary>
		protected void OnDataOperationFinished(StorageActionResult res)
		{
			Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate
			{
				if (res.Code != 0)
				{
					UiButttonEnableRefresh();
				}
				else
				{
					((IWsPipe)myDalModel).ProgressDialog(SharedAppData.ApplicationName, string.Format(Properties.Resources.OpeningProjectFormatMsg, res.Description), wait: false, delegate(Dispatcher disp, Action act)
					{
						Task.Factory.StartNew(delegate
						{
							myDalModel.CreateModel(res.ProjectId, default(D), delegate(D d)
							{
								dataStorage.OpenedProjectId = res.ProjectId;
								Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate
								{
									if (d == null)
									{
										act();
										MessageDialog.Error(Properties.Resources.MsgTitleError);
										UiButttonEnableRefresh();
									}
									else
									{
										act();
										DeleteDataTemp(myPID, dirTemp: true);
										GoDataChanged(d);
										IsTempSaved = true;
										UiButttonEnableRefresh();
										WriteMainWindowTitle();
									}
								});
							});
						});
					});
				}
			});
		}

		/// <summary>
		/// Contents of the binary snapshot file: the real file name, the data and the temp folder
		/// Guid, which recovery uses to restore all three.
		/// </summary>
		[DataContract]
		public class TempData
		{
			[DataMember]
			public string FileName
			{
				get;
				set;
			}

			[DataMember]
			public D Data
			{
				get;
				set;
			}

			[DataMember]
			public Guid TempDirID
			{
				get;
				set;
			}
		}

		/// <summary>
		/// ws is the XML extension, idea is the packed extension, ideaInDir is a name with no
		/// extension, and no is anything else.
		/// </summary>
		private enum ExtType
		{
			no,
			ws,
			idea,
			ideaInDir
		}
	}
}
