using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;
using CI.SceneDrw2D;
using Prism.Commands;
using Prism.Events;
using Unity;

namespace SyneLin.Common.PlugIn
{
    /// <summary>
    /// The view model behind a plug-in: it keeps the plug-in's data wrapper (D, made by
    /// <see cref="CreateDataWrapper"/>) and its setup wrapper (S, <see cref="CreateSetupWrapper"/>),
    /// both recorded by the plug-in's undo/redo service, and the plug-in's container. Changes of the
    /// data reach <see cref="OnDataChanged"/> and the <see cref="OnChangedData"/> event; the ribbon's
    /// actions run through <see cref="ActionCommand"/>. Its main view is a 2D drawing that shows
    /// the scene of <see cref="SceneProvider"/>.
    /// </summary>
    public abstract class VMController<D, S> : IVMController, INotifyPropertyChanged where D : class where S : class
    {
        protected IUnityContainer _container;
        protected IWrController<D> myDataWr;
        protected S mySetupWr;
        private readonly IUrService myUndoRedo;
        private Drawing2DControl myDrawing;

        protected VMController(IUnityContainer container, IPlugIn owner)
        {
            _container = container;
            PlugIn = owner;
            myUndoRedo = owner?.UndoRedo ?? new UrService();
            ActionCommand = new DelegateCommand<string>(OnAction, CanAction);
            myDataWr = CreateDataWrapper(container, myUndoRedo);
            if (myDataWr != null)
                myDataWr.OnChangedData += DataWr_OnChangedData;
            mySetupWr = CreateSetupWrapper(container, myUndoRedo);
        }

        public IUnityContainer Container => _container;

        public IUnityContainer UnityContainer => _container;

        public IPlugIn PlugIn { get; private set; }

        /// <summary>The plug-in that owns this controller (the same as <see cref="PlugIn"/>).</summary>
        public IPlugIn Owner => PlugIn;

        /// <summary>The data that the data wrapper holds (none before it is opened).</summary>
        public D Data => myDataWr?.Data;

        public IEventAggregator EventAggregator => _container.Resolve<IEventAggregator>();

        public IWrController<D> Wrapper => myDataWr;

        /// <summary>The data wrapper when it records its changes for the service.</summary>
        public IWrDataRecorder DataRecorder => myDataWr as IWrDataRecorder;

        public S SetupWrapper => mySetupWr;

        public IUrService UndoRedo => myUndoRedo;

        public DelegateCommand<string> ActionCommand { get; private set; }

        /// <summary>The ID of the actual task.</summary>
        public string TaskGuid { get; set; }

        public virtual string TaskID
        {
            get { return TaskGuid; }
            set { TaskGuid = value; }
        }

        public event Action<object, DataChangedEventArg> OnChangedData;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Asked for the main scene to be drawn again.</summary>
        public event Action MainSceneRegenerate;

        public event Action DetailSceneRegenerate;

        /// <summary>Raised when the ribbon's controls are to be asked for again.</summary>
        public event Action RibbonChanged;

        protected abstract IWrController<D> CreateDataWrapper(IUnityContainer container, IUrService ur);

        protected abstract S CreateSetupWrapper(IUnityContainer container, IUrService ur);

        #region Open + Close + Update

        /// <summary>Opens the view model on the wrapper's data; the callback gets false when there is none.</summary>
        public virtual void OpenData(Action<bool> callback)
        {
            bool opened = myDataWr != null && myDataWr.Data != null;
            if (opened)
                InitializeDataContract(true);
            callback?.Invoke(opened);
        }

        public virtual void CloseData(Action callback)
        {
            CleanDataContract();
            callback?.Invoke();
        }

        /// <summary>Saves the changes of an open transaction before the callback runs.</summary>
        public virtual void UpdateData(Action callback)
        {
            if (DataRecorder != null && DataRecorder.IsOpened)
                DataRecorder.Save(true, b => callback?.Invoke());
            else
                callback?.Invoke();
        }

        public virtual void RefreshData(Action<bool> callback)
        {
            CleanDataContract();
            OpenData(callback);
        }

        /// <summary>The view model can't close while a transaction of its data is open.</summary>
        public virtual void CanClose(Action<bool> callback)
        {
            callback?.Invoke(DataRecorder == null || !DataRecorder.IsOpened);
        }

        /// <summary>Sets the view model up on the data; bStart marks the first time after opening.</summary>
        protected virtual void InitializeDataContract(bool bStart)
        {
        }

        protected virtual void CleanDataContract()
        {
        }

        #endregion

        /// <summary>The drawing of the main scene, made on first use.</summary>
        protected Control DrawingControl => myDrawing ?? (myDrawing = new Drawing2DControl());

        public virtual Control GetMainControl() => DrawingControl;

        public virtual Control GetDataControl() => null;

        public virtual Control GetDetailControl() => null;

        public virtual IEnumerable<Control> GetRibbonControls() => new List<Control>();

        public virtual void OnIdle()
        {
        }

        #region Task

        public virtual void CanEnterTask(string _oldTask, string _newTask, Action<bool> callback)
        {
            callback?.Invoke(CanEnableTask(_newTask));
        }

        public virtual bool CanEnableTask(string task) => task != null;

        #endregion

        /// <summary>Called with each change of the wrapper's data.</summary>
        protected virtual void OnDataChanged(DataChangedEventArg arg)
        {
        }

        public virtual void RefreshUI()
        {
            RaisePropertyChanged(null);
            ActionCommand.RaiseCanExecuteChanged();
        }

        /// <summary>The callback gets the main scene (null: the view model draws none).</summary>
        protected virtual void SceneProvider(Action<Scene2D> callback)
        {
            callback?.Invoke(null);
        }

        /// <summary>Shows the scene of <see cref="SceneProvider"/> in the drawing.</summary>
        protected virtual void OnSceneRegenerate()
        {
            SceneProvider(scene => ((Drawing2DControl)DrawingControl).SceneControl.UpdateScene(scene));
        }

        public virtual void RaiseMainSceneRegenerate()
        {
            OnSceneRegenerate();
            MainSceneRegenerate?.Invoke();
        }

        public virtual void RaiseDetailSceneRegenerate()
        {
            DetailSceneRegenerate?.Invoke();
        }

        /// <summary>Draws the main and the detail scene again.</summary>
        public void UpdateDrawing()
        {
            RaiseMainSceneRegenerate();
            RaiseDetailSceneRegenerate();
        }

        public void UpdateRibbon()
        {
            ActionCommand.RaiseCanExecuteChanged();
            RibbonChanged?.Invoke();
        }

        protected virtual void OnAction(string arg)
        {
        }

        protected virtual bool CanAction(string arg) => false;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName) => RaisePropertyChanged(propertyName);

        /// <summary>Hands a change of the data to the view model and to the event's listeners.</summary>
        protected virtual void DispatchDataChanged(DataChangedEventArg arg)
        {
            OnDataChanged(arg);
            OnChangedData?.Invoke(this, arg);
            ActionCommand.RaiseCanExecuteChanged();
        }

        protected virtual void OnDispose()
        {
        }

        public void Dispose()
        {
            OnDispose();
            if (myDataWr != null)
                myDataWr.OnChangedData -= DataWr_OnChangedData;
        }

        private void DataWr_OnChangedData(object sender, DataChangedEventArg arg)
        {
            DispatchDataChanged(arg);
        }
    }
}
