using System;
using System.Diagnostics;
using System.IO;
using CI.Common;
using CI.ProjectData;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using SyneLin.Common;
using SyneLin.Common.PlugIn;
using SyneLin.Controls;
using SyneLin.PlugIn.Framework;
using SyneLin.WsBase.ReportPlugIn;
using SyneLin.WsLib;
using Unity;

namespace SyneLin.WsBase
{
    /// <summary>
    /// The main region controller of a Ws modeler. It runs the ribbon's project commands (a new
    /// project through the program's wizard, close, save, undo and redo; the program's own keys go
    /// to OnAction), makes the project's view model from the container once the service has the
    /// project, tells the other controllers (ProjectChangedEvent) and keeps the navigator's status.
    /// The toolbar controllers find it in the container under "MainRegionController".
    /// </summary>
    /// <typeparam name="D">model data</typeparam>
    /// <typeparam name="VM">view model</typeparam>
    /// <typeparam name="S">UI status</typeparam>
    public abstract class MainRegionControllerBase<D, VM, S> : BaseController<D, VM, S>
        where D : class
        where S : class, new()
        where VM : class, IDataViewModel<D, S>
    {
        protected IRegionManager myRegionManager;
        protected IFrameworkLayout myFrameworkLayout;

        /// <summary>The navigator's status, as the program's status enum converted to int.</summary>
        protected int myCurrentStatus;

        protected MainRegionControllerBase(IUnityContainer container, IRegionManager regionManager, IEventAggregator eventAggregator, IWsDalModel<D, S> dalModel, IFrameworkLayout layout)
            : base(container, dalModel)
        {
            myRegionManager = regionManager;
            myFrameworkLayout = layout;
            ActionProjectCommand = new DelegateCommand<string>(ProjectAction, CanProjectAction);
            container.RegisterInstance<object>("MainRegionController", this);
            container.RegisterInstance(WsBaseNames.SolverOptions, new SolverOptions());
            // The program's idle passes run the deferred work (OnIdle).
            if (container.IsRegistered<IIdleEvent>())
                container.Resolve<IIdleEvent>().Idle += (s, e) => OnIdle();
        }

        /// <summary>Raised when the buttons' states may have changed.</summary>
        public event Action OnRefreshUI;

        public DelegateCommand<string> ActionProjectCommand { get; private set; }

        public bool IsProject => myViewModel != null;

        public bool IsCalculated => myViewModel != null && myViewModel.IsCalculate;

        /// <summary>What the wizard gave for the next new project (null: the service's default).</summary>
        public object WizardData { get; set; }

        /// <summary>The project's data came from a recovery snapshot (CanBeOpenTemp); the program takes it once.</summary>
        protected bool IsFromRecovery { get; set; }

        /// <summary>The project is to be synchronized with its design project (set before an import or a sync).</summary>
        public bool SyncRequired { get; set; }

        /// <summary>Another program hosts the modeler and hands it the project; a standalone start is not hosted.</summary>
        public bool IsHosted { get; set; }

        /// <summary>The project's data provider in the service.</summary>
        public IWsDataProviderDAL<D, S> DataProvider => myDalModel.Provider;

        private void ProjectAction(string arg)
        {
            switch (arg)
            {
                case "New":
                    OnWizard(arg, wd =>
                    {
                        WizardData = wd;
                        NewProject();
                    });
                    break;
                case "Close":
                    CloseProject();
                    break;
                case "Save":
                    myDalModel.Provider.SaveToStorage(f => RefreshUI());
                    break;
                case "Undo":
                    myViewModel.UndoRedo.GoUndo();
                    break;
                case "Redo":
                    myViewModel.UndoRedo.GoRedo();
                    break;
                default:
                    OnAction(arg);
                    break;
            }
            RefreshUI();
        }

        private bool CanProjectAction(string arg)
        {
            switch (arg)
            {
                case "New":
                    return !IsProject;
                case "Close":
                case "Save":
                    return IsProject;
                case "Undo":
                    return IsProject && myViewModel.UndoRedo.CountUndo > 0;
                case "Redo":
                    return IsProject && myViewModel.UndoRedo.CountRedo > 0;
                default:
                    return OnCanAction(arg);
            }
        }

        /// <summary>A key of the program's own; nothing is done here.</summary>
        public virtual void OnAction(string arg)
        {
        }

        /// <summary>Whether the program's own key can run; none can here.</summary>
        public virtual bool OnCanAction(string arg)
        {
            return false;
        }

        /// <summary>
        /// Shows the program's wizard for a new project and calls back with its data, only when it
        /// was finished. A program without a wizard goes on with no data.
        /// </summary>
        public virtual void OnWizard(string type, Action<object> callback)
        {
            callback(null);
        }

        /// <summary>
        /// Writes the wizard's data into the new project's data; the callback tells whether the
        /// setup is to be shown. Not calling back stops the new project.
        /// </summary>
        public virtual void UpdateDataWizard(object wizardData, D modelerData, Action<bool> callback)
        {
            callback(false);
        }

        /// <summary>
        /// Has the service create a project, fills it from the wizard's data and makes its view model.
        /// </summary>
        public void NewProject()
        {
            myDalModel.CreateModel(Guid.NewGuid().ToString(), null, data =>
            {
                if (data == null)
                    return;
                UpdateDataWizard(WizardData, data, activateSetup =>
                {
                    WizardData = null;
                    OnProjectCreated(data);
                    OnDataChanged(data);
                    SetViewModel(myContainer.Resolve<VM>());
                });
            });
        }

        /// <summary>Closes the project in the service and drops its view model.</summary>
        public void CloseProject()
        {
            myDalModel.Close(() =>
            {
                DeleteTempData();
                OnDataChanged(null);
                SetViewModel(null);
            });
        }

        private void SetViewModel(VM viewModel)
        {
            myViewModel = viewModel;
            if (viewModel != null)
            {
                OnNewViewModel();
                if (myRegionManager != null)
                    ShowDataControl(myRegionManager);
                if (myContainer.IsRegistered<IReportPlugIn>())
                    SetReportPlugIn(myContainer.Resolve<IReportPlugIn>(), CreateReportProvider());
            }
            myEventAggregator.GetEvent<ProjectChangedEvent<VM>>().Publish(new ProjectChangedEventArg<VM> { ViewModel = viewModel });
            RefreshUI();
        }

        /// <summary>A new project's view model is set; nothing more to do here.</summary>
        public virtual void OnNewViewModel()
        {
        }

        /// <summary>The project's data was loaded (null: closed); nothing more to do here.</summary>
        protected virtual void OnDataChanged(D data)
        {
        }

        /// <summary>The service created a project; nothing more to do here.</summary>
        protected virtual void OnProjectCreated(D data)
        {
        }

        public override void OnUIStatusChanged(NavigatorEventArg<D> newStatus)
        {
            myCurrentStatus = newStatus.Status;
            RegenerateRibbonGroups();
            RefreshUI();
        }

        protected void RefreshUI()
        {
            OnRefreshUI?.Invoke();
            ActionProjectCommand.RaiseCanExecuteChanged();
        }

        /// <summary>A saved project was opened; nothing more to do here.</summary>
        protected virtual void OnProjectOpenned(D data)
        {
        }

        /// <summary>
        /// Whether the data can be calculated now; exResults tells whether it already holds results.
        /// </summary>
        protected virtual bool CalculationReady(D d, ref bool exResults)
        {
            exResults = IsCalculated;
            return d != null;
        }

        /// <summary>The solver answered; the buttons follow.</summary>
        public virtual void OnCalculationCallBack(CalculationEventData result)
        {
            RefreshUI();
        }

        /// <summary>The analysis that the solver options ask for; elastic here.</summary>
        protected virtual SolverOptions.CalculationType GetCalculationType()
        {
            return SolverOptions.CalculationType.Elastic;
        }

        /// <summary>Whether the project can be written to a stream for the command; only an open one.</summary>
        public virtual bool CanSaveStream(string cmd, string header, string ext, Action<string> callback, byte[] setup = null)
        {
            return IsProject;
        }

        /// <summary>
        /// Takes the data that a check service gave back; nothing is taken here, the callback runs.
        /// </summary>
        protected virtual void SyncWsData(D syncRes, bool calc, Action callback)
        {
            callback?.Invoke();
        }

        /// <summary>The program is idle (its idle event, when one is registered); nothing deferred here.</summary>
        protected virtual void OnIdle()
        {
        }

        /// <summary>Another plug-in became the actual one; nothing more to do here.</summary>
        protected virtual void OnChangedActualPlugIn(IPlugIn _old, IPlugIn _new)
        {
        }

        /// <summary>The project's data (code, material) of the structural model; none here.</summary>
        protected virtual IProjectData GetProjectData()
        {
            return null;
        }

        /// <summary>
        /// Has the service take the project's data and calculate it with the analysis that
        /// GetCalculationType asks for; the callback runs once the solver answered (or the data
        /// was refused, which is shown).
        /// </summary>
        protected void CalculateProject(Action callback)
        {
            DataProvider.UpdateModelerData(myViewModel, message =>
            {
                if (message != null)
                {
                    MessageDialog.MessageTreadSafe(Properties.Resources.MsgTitleWriteData, message, MessageDesign.Error);
                    callback?.Invoke();
                    return;
                }
                myContainer.Resolve<SolverOptions>(WsBaseNames.SolverOptions).AnalysisType = GetCalculationType();
                DataProvider.GoCalculate(result =>
                {
                    OnCalculationCallBack(result);
                    callback?.Invoke();
                });
            });
        }

        /// <summary>
        /// After a calculation (by a check service too) the project's plug-ins are made for the
        /// project anew and shown as they apply, then the solver's answer is taken.
        /// </summary>
        protected void RefreshUIAfterCalculation(IProjectInfo projectInfo, IWsPluginManager pluginManager, CalculationEventData result, Action callback)
        {
            pluginManager.CreatePlugins(projectInfo);
            pluginManager.RefreshVisibilityPlugins();
            OnCalculationCallBack(result);
            callback?.Invoke();
        }

        /// <summary>Releases the project's plug-ins.</summary>
        protected void ReleasePGAdmin()
        {
            if (myContainer.IsRegistered<IWsPluginManager>())
                myContainer.Resolve<IWsPluginManager>().ReleasePlugins();
        }

        /// <summary>
        /// Has the service write the project as the stream that cmd names and saves it in a file
        /// that the user picks (header: the dialog's title, ext: the file's extension); the
        /// callback gets the file. Nothing is written when the service gives no stream.
        /// </summary>
        protected void LoadAndSaveStream(string cmd, string header, string ext, Action<string> callback)
        {
            var dialog = new Microsoft.Win32.SaveFileDialog { Title = header, DefaultExt = ext, AddExtension = true, Filter = string.Format("{0} (*.{1})|*.{1}", header, ext) };
            if (dialog.ShowDialog() != true)
                return;
            string fileName = dialog.FileName;
            DataProvider.GetStream(cmd, null, stream =>
            {
                if (stream == null)
                    return;
                File.WriteAllBytes(fileName, stream);
                callback?.Invoke(fileName);
            });
        }

        /// <summary>
        /// Writes the modeler's data into the project folder, where the check services read it.
        /// </summary>
        protected void SaveFileCheckModelerData(D data)
        {
            string fileName = Path.Combine(myDalModel.ProjectDir, DefaultFileNames.ModelerDataDirectory, "Data.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(fileName));
            DataSerializer<D>.WriteXML(fileName, data);
        }

        private static string TempDirectory => Path.Combine(Path.GetTempPath(), "WsRecovery", typeof(D).Name);

        private static string TempFileName(int pid) => Path.Combine(TempDirectory, pid + ".xml");

        /// <summary>Writes the open project's recovery snapshot (none without a project).</summary>
        protected void TempDataSave()
        {
            D data = DataProvider?.Data;
            if (data == null)
                return;
            Directory.CreateDirectory(TempDirectory);
            DataSerializer<D>.WriteXML(TempFileName(Process.GetCurrentProcess().Id), data);
        }

        private static void DeleteTempData()
        {
            string fileName = TempFileName(Process.GetCurrentProcess().Id);
            if (File.Exists(fileName))
                File.Delete(fileName);
        }

        /// <summary>
        /// A snapshot that a modeler no longer running left is offered: yes opens it as the
        /// project (IsFromRecovery), no drops it and goes on with lastAction, cancel does neither.
        /// Without such a snapshot lastAction runs.
        /// </summary>
        protected void CanBeOpenTemp(Action lastAction)
        {
            string snapshot = FindUnsavedSnapshot();
            if (snapshot == null)
            {
                lastAction();
                return;
            }
            MessageDialog.YesNoCancel(Properties.Resources.MsgTitleNewData, Properties.Resources.QueryNewData, MessageDesign.Information, res =>
            {
                if (!res.HasValue)
                    return;
                if (!res.Value)
                {
                    File.Delete(snapshot);
                    lastAction();
                    return;
                }
                D data = DataSerializer<D>.ReadXML(snapshot);
                File.Delete(snapshot);
                myDalModel.CreateModel("direct", data, opened =>
                {
                    if (opened == null)
                        return;
                    IsFromRecovery = true;
                    OnDataChanged(opened);
                    SetViewModel(myContainer.Resolve<VM>());
                });
            });
        }

        private static string FindUnsavedSnapshot()
        {
            if (!Directory.Exists(TempDirectory))
                return null;
            foreach (string file in Directory.GetFiles(TempDirectory, "*.xml"))
            {
                int pid;
                if (int.TryParse(Path.GetFileNameWithoutExtension(file), out pid) && !IsRunning(pid))
                    return file;
            }
            return null;
        }

        private static bool IsRunning(int pid)
        {
            try
            {
                return !Process.GetProcessById(pid).HasExited;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        /// <summary>What the report shows; a program without a report has none.</summary>
        protected virtual IReportProvider CreateReportProvider()
        {
            return null;
        }
    }
}
