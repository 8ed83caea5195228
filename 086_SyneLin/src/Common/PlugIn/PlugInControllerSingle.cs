using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Input;
using Prism.Commands;
using Prism.Events;
using SyneLin.PlugIn.Framework;
using Unity;
using Unity.Resolution;

namespace SyneLin.Common.PlugIn
{
    /// <summary>
    /// A plug-in with one view model V, made in the plug-in's own container (a child of the
    /// program's) when a task is first entered. The plug-in lists its tasks
    /// (<see cref="InitializeHeaderTasks"/>), keeps an undo/redo service and an event aggregator of
    /// its own, shows the actual task's views, hands data changes on as
    /// <see cref="OnChangedData"/> and the program's idle passes on to the view model.
    /// </summary>
    public abstract class PlugInControllerSingle<V> : PlugInControllerBase, IPlugIn where V : class, IVMController
    {
        protected IUnityContainer myUnityContainer;
        protected IEventAggregator myParentEventAggregator;
        protected List<PlugInTaskBase> myTasks = new List<PlugInTaskBase>();
        protected V myVMController;
        protected IPlugInTask myActualTask;
        protected string myName;
        protected string myToolTip;
        protected bool bStartUndo = true;
        protected bool myIsActive;
        protected bool myOnIdleIfUnactive;
        private readonly IUrService myUndoRedo = new UrService();
        private readonly Guid myId = Guid.NewGuid();
        private readonly IIdleEvent myIdleEvent;
        private SubscriptionToken myUnitsTranslation;

        protected PlugInControllerSingle(IUnityContainer parent)
        {
            myUnityContainer = parent.CreateChildContainer();
            myUnityContainer.RegisterInstance<IUrService>(myUndoRedo);
            IEventAggregator events = new EventAggregator();
            myUnityContainer.RegisterInstance<IEventAggregator>(events);
            myParentEventAggregator = parent.IsRegistered<IEventAggregator>() ? parent.Resolve<IEventAggregator>() : null;
            if (myParentEventAggregator != null)
                TranslateEvent(myParentEventAggregator, events);
            SetActualTaskCommand = new DelegateCommand<object>(SetActualTask);
            myIdleEvent = myUnityContainer.IsRegistered<IIdleEvent>() ? myUnityContainer.Resolve<IIdleEvent>() : null;
            if (myIdleEvent != null)
                myIdleEvent.Idle += OnIdleEvent;
            InitializeHeaderTasks();
        }

        protected IUnityContainer myContainer => myUnityContainer;

        public override IUnityContainer PluginContainer => myUnityContainer;

        public override IVMController GetVMControllerInstance() => myVMController;

        public override void RefreshTasks()
        {
            IPlugInTask actual = myActualTask;
            myTasks.Clear();
            InitializeHeaderTasks();
            myActualTask = actual == null ? null : myTasks.FirstOrDefault(t => t.ID == actual.ID);
            OnChangedRibbon?.Invoke(this, actual, myActualTask);
        }

        public override void RaiseOnChangedReportSetupData()
        {
            OnChangedData?.Invoke(this, TypeChanged.Save | TypeChanged.RefreshUI);
        }

        public Guid ID => myId;

        public string Name => myName;

        public string ToolTip => myToolTip;

        /// <summary>The plug-in's undo/redo service; none while the plug-in keeps no undo steps.</summary>
        public IUrService UndoRedo => bStartUndo ? myUndoRedo : null;

        public IEnumerable<IPlugInTask> Tasks => myTasks;

        public ICommand SetActualTaskCommand { get; private set; }

        public Control MainView => myVMController?.GetMainControl();

        public Control DataView => myVMController?.GetDataControl();

        public Control DetailView => myVMController?.GetDetailControl();

        /// <summary>The control shown in place of the scene (none: the scene is shown).</summary>
        public virtual Control SpecialControl => null;

        public event ChangedActualTaskDelegate OnChangedActualTask;

        public event ChangedActualTaskDelegate OnChangedRibbon;

        public event ChangeViewVisibleDelegate OnChangeVisibleDataView;

        public event ChangeViewVisibleDelegate OnChangeVisibleDetailView;

        public event VisibleRibbonGroupsDelegate OnVisibleRibbonGroup;

        public event ChangeViewVisibleDelegate OnSetVerticalLayout;

        public event ChangedDataDelegate OnChangedData;

        /// <summary>
        /// Whether the plug-in's output is stressed; a plug-in that sets it off (the DRD main
        /// editor's) keeps its output plain.
        /// </summary>
        protected bool StressPlugInOutput { get; set; } = true;

        /// <summary>
        /// Leaving the old task and entering the new one must both succeed; then the task is the
        /// actual one and the views are shown for it.
        /// </summary>
        public IPlugInTask ActualTask
        {
            get { return myActualTask; }
            set
            {
                if (value == myActualTask)
                    return;
                IPlugInTask old = myActualTask;
                Action enter = () => EnterPlugIn(myVMController == null, value, ok =>
                {
                    if (!ok)
                        return;
                    myActualTask = value;
                    myIsActive = value != null;
                    OnChangedActualTask?.Invoke(this, old, value);
                    OnChangedRibbon?.Invoke(this, old, value);
                    ShowViews();
                });
                if (old == null)
                    enter();
                else
                    LeavePlugIn(old, ok => { if (ok) enter(); });
            }
        }

        /// <summary>
        /// The task the plug-in opens in, chosen once its data is there (IMainPlugIn.SetDefaultTask):
        /// setting it makes it the actual task.
        /// </summary>
        public IPlugInTask DefaultTask
        {
            get { return myDefaultTask; }
            protected set
            {
                myDefaultTask = value;
                if (value != null)
                    ActualTask = value;
            }
        }
        IPlugInTask myDefaultTask;

        /// <summary>Adds the plug-in's tasks to <see cref="myTasks"/>.</summary>
        protected abstract void InitializeHeaderTasks();

        /// <summary>Makes the view model when it is missing and lets it enter the task.</summary>
        protected virtual void EnterPlugIn(bool first, IPlugInTask newTask, Action<bool> callback)
        {
            if (newTask == null)
            {
                callback?.Invoke(true);
                return;
            }
            Action enter = () => myVMController.CanEnterTask(myActualTask?.ID, newTask.ID, can =>
            {
                if (can)
                    myVMController.TaskID = newTask.ID;
                callback?.Invoke(can);
            });
            if (myVMController == null)
                CreateVMController(ok => { if (ok) enter(); else callback?.Invoke(false); });
            else
                enter();
        }

        /// <summary>Saves the view model's open changes before the task is left.</summary>
        protected virtual void LeavePlugIn(IPlugInTask oldTask, Action<bool> callback)
        {
            if (myVMController == null)
                callback?.Invoke(true);
            else
                myVMController.UpdateData(() => callback?.Invoke(true));
        }

        /// <summary>Makes the view model in the plug-in's container and opens its data.</summary>
        protected void CreateVMController(Action<bool> callback)
        {
            myVMController = myUnityContainer.Resolve<V>(new DependencyOverride<IPlugIn>(this), new DependencyOverride<IUnityContainer>(myUnityContainer));
            InitializeVMController(myVMController);
            myVMController.OpenData(callback);
        }

        protected virtual void InitializeVMController(V controller)
        {
            controller.OnChangedData += VMControllerOnChangedData;
        }

        /// <summary>A change of the view model's data is to be saved and shown.</summary>
        protected virtual void VMControllerOnChangedData(object sender, DataChangedEventArg arg)
        {
            OnChangedData?.Invoke(this, TypeChanged.Save | TypeChanged.RefreshUI);
        }

        /// <summary>Registers the program's service of type T in the plug-in's container too.</summary>
        protected void RegisterServiceToPluginContainer<T>(IUnityContainer parent)
        {
            if (parent.IsRegistered<T>())
                myUnityContainer.RegisterInstance<T>(parent.Resolve<T>());
        }

        /// <summary>Passes the plug-in's data changes (its own aggregator's) on to the program's aggregator,
        /// and the program's units changes on to the plug-in's.</summary>
        protected virtual void TranslateEvent(IEventAggregator parent, IEventAggregator my)
        {
            my.GetEvent<DataChangedEvent>().Subscribe(arg => parent.GetEvent<DataChangedEvent>().Publish(arg));
            // Kept alive on the program's aggregator until Dispose takes it off.
            myUnitsTranslation = parent.GetEvent<SyneLin.WsBase.UnitsSettingsChangedEvent>().Subscribe(units => my.GetEvent<SyneLin.WsBase.UnitsSettingsChangedEvent>().Publish(units), true);
        }

        public void Refresh(Action callback)
        {
            if (myVMController == null)
            {
                callback?.Invoke();
                return;
            }
            myVMController.RefreshData(ok =>
            {
                AfterRefresh();
                callback?.Invoke();
            });
        }

        protected virtual void AfterRefresh()
        {
            myVMController.RefreshUI();
            ShowViews();
        }

        public void CanClose(Action<bool> callback)
        {
            if (myVMController == null)
                callback?.Invoke(true);
            else
                myVMController.CanClose(callback);
        }

        /// <summary>Closes the view model's data (saving its open changes with bSave) and drops the view model.</summary>
        public void Close(bool bSave, Action callback)
        {
            if (myVMController == null)
            {
                callback?.Invoke();
                return;
            }
            Action close = () => myVMController.CloseData(() =>
            {
                DropVMController();
                callback?.Invoke();
            });
            if (bSave)
                myVMController.UpdateData(close);
            else
                close();
        }

        public void SaveTempData(bool bSaveChange, Action callback)
        {
            if (myVMController != null && bSaveChange)
                myVMController.UpdateData(callback);
            else
                callback?.Invoke();
        }

        /// <summary>The callback gets the items the plug-in works with (all of them here).</summary>
        /// <summary>A plug-in gives no report unless it says so.</summary>
        public virtual bool? IsReport => false;

        public virtual bool AddInBriefOnPageReport() => false;

        /// <summary>A plug-in without a report setup hands the callback no control.</summary>
        public virtual void GetReportSetupControl(TypeReport type, Action<Control> callback)
        {
            callback?.Invoke(null);
        }

        /// <summary>A plug-in without a report makes no document.</summary>
        public virtual Task<DocumentIdentifierData> CreateReport(System.Globalization.CultureInfo culture, TypeReport type, IEnumerable<ModelItemIdentifier> items)
        {
            return Task.FromResult<DocumentIdentifierData>(null);
        }

        public virtual void FilterItemsApplicable(IEnumerable<ModelItemIdentifier> items, Action<IEnumerable<ModelItemIdentifier>> callback)
        {
            callback(items);
        }

        protected virtual void OnDispose()
        {
        }

        public void Dispose()
        {
            if (myIdleEvent != null)
                myIdleEvent.Idle -= OnIdleEvent;
            if (myUnitsTranslation != null)
                myParentEventAggregator.GetEvent<SyneLin.WsBase.UnitsSettingsChangedEvent>().Unsubscribe(myUnitsTranslation);
            OnDispose();
            DropVMController();
            myUnityContainer.Dispose();
        }

        /// <summary>The program's idle pass reaches the view model while a task is actual (or always, with myOnIdleIfUnactive).</summary>
        private void OnIdleEvent(object sender, EventArgs e)
        {
            if (myVMController != null && (myIsActive || myOnIdleIfUnactive))
                myVMController.OnIdle();
        }

        private void SetActualTask(object task)
        {
            string id = task as string;
            ActualTask = id != null ? myTasks.FirstOrDefault(t => t.ID == id) : task as IPlugInTask;
        }

        private void ShowViews()
        {
            OnChangeVisibleDataView?.Invoke(this, DataView != null);
            OnChangeVisibleDetailView?.Invoke(this, DetailView != null);
            OnSetVerticalLayout?.Invoke(this, myActualTask != null && myActualTask.Layout == TypeLayout.Vertical);
            OnVisibleRibbonGroup?.Invoke(this, myVMController?.GetRibbonControls() ?? Enumerable.Empty<Control>());
        }

        private void DropVMController()
        {
            if (myVMController == null)
                return;
            myVMController.OnChangedData -= VMControllerOnChangedData;
            myVMController.Dispose();
            myVMController = null;
        }
    }
}
