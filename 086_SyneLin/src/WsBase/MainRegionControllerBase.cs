using System;
using CI.ProjectData;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using SyneLin.Common;
using SyneLin.Common.PlugIn;
using SyneLin.PlugIn.Framework;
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
                OnDataChanged(null);
                SetViewModel(null);
            });
        }

        private void SetViewModel(VM viewModel)
        {
            myViewModel = viewModel;
            if (viewModel != null)
                OnNewViewModel();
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

        /// <summary>What the report shows; a program without a report has none.</summary>
        protected virtual IReportProvider CreateReportProvider()
        {
            return null;
        }
    }
}
