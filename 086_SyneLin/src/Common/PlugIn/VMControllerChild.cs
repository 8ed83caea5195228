using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;
using CI.SceneDrw2D;
using Prism.Commands;
using Prism.Events;
using SyneLin.PlugIn.Framework;
using SyneLin.WsBase;
using Unity;

namespace SyneLin.Common.PlugIn
{
    /// <summary>
    /// The view model of one task of a plug-in's view model O (<see cref="VMControllerMulti{D, S, T}"/>):
    /// it works in O's container, on O's undo/redo service and through the service access DAL of
    /// O's data recorder; its own settings S come from <see cref="CreateSetup"/>. O sets it up on
    /// the data and cleans it, enters and leaves it, and hands it each change of the data; the
    /// ribbon's actions of the task run through <see cref="ActionCommand"/>.
    /// </summary>
    public abstract class VMControllerChild<O, S, DAL> : IVMControllerChild, INotifyPropertyChanged where O : class, IVMControllerMulti where S : class where DAL : class
    {
        protected O myOwner;
        protected DAL myService;
        private readonly S mySetup;

        protected VMControllerChild(O owner)
        {
            myOwner = owner;
            myService = FindService(owner.Container);
            ActionCommand = new DelegateCommand<string>(OnAction, CanAction);
            mySetup = CreateSetup(owner.Container, owner.UndoRedo);
            if (owner.Container.IsRegistered<IEventAggregator>())
                owner.Container.Resolve<IEventAggregator>().GetEvent<UnitsSettingsChangedEvent>().Subscribe(OnUnitSetingsChanged, true);
        }

        public O Owner => myOwner;

        public O Parent => myOwner;

        public IUnityContainer Container => myOwner.Container;

        public IUnityContainer Unity => Container;

        public IUnityContainer UnityContainer => Container;

        public IUrService UrService => myOwner.UndoRedo;

        /// <summary>The task's settings.</summary>
        public S Setup => mySetup;

        public DAL Service => myService;

        public DelegateCommand<string> ActionCommand { get; private set; }

        /// <summary>True between <see cref="Enter"/> and <see cref="Leave"/>.</summary>
        public bool IsActive { get; private set; }

        public event PropertyChangedEventHandler PropertyChanged;

        // A task without settings of its own (101's EntityContextMenuVM) keeps none.
        protected virtual S CreateSetup(IUnityContainer unityContainer, IUrService urService) => null;

        /// <summary>Sets the task up on the owner's data; bStart marks the first time after opening.</summary>
        public virtual void InitializeVM(bool bStart)
        {
        }

        public virtual void CleanVM()
        {
        }

        public virtual void Enter()
        {
            IsActive = true;
            ActionCommand.RaiseCanExecuteChanged();
        }

        public virtual void Leave()
        {
            IsActive = false;
        }

        public virtual void OnDataChanged(DataChangedEventArg arg)
        {
        }

        public virtual Control GetMainControl() => null;

        public virtual Control GetDataControl() => null;

        public virtual Control GetDetailControl() => null;

        public virtual void OnIdle()
        {
        }

        public virtual void AddRibbonControls(List<Control> controls, TypeRibbon typeRibbon)
        {
        }

        /// <summary>The callback gets the task's scene (null: it draws none).</summary>
        public virtual void SceneProvider(Action<Scene2D> callback) => callback?.Invoke(null);

        public virtual void DetailSceneProvider(Action<Scene2D> callback) => callback?.Invoke(null);

        public virtual void OnSceneRegenerate()
        {
        }

        protected virtual void OnAction(string arg)
        {
        }

        protected virtual bool CanAction(string arg) => false;

        /// <summary>Called when the user's units change (true: the units themselves).</summary>
        protected virtual void OnUnitSetingsChanged(bool obj)
        {
        }

        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName) => NotifyPropertyChanged(propertyName);

        protected void RaisePropertyChanged(string propertyName) => NotifyPropertyChanged(propertyName);

        protected virtual void OnDispose()
        {
        }

        public void Dispose()
        {
            if (Container.IsRegistered<IEventAggregator>())
                Container.Resolve<IEventAggregator>().GetEvent<UnitsSettingsChangedEvent>().Unsubscribe(OnUnitSetingsChanged);
            OnDispose();
        }

        /// <summary>The service access of the owner's data recorder, else the one the container holds.</summary>
        private static DAL FindService(IUnityContainer container)
        {
            DAL service = container.IsRegistered<IWrDataRecorder>() ? container.Resolve<IWrDataRecorder>().DalRecorder as DAL : null;
            return service ?? (container.IsRegistered<DAL>() ? container.Resolve<DAL>() : null);
        }
    }
}
