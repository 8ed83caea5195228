using System.ComponentModel;
using Prism.Events;
using Unity;

namespace SyneLin.WsBase
{
    /// <summary>
    /// The base of a Ws program's controllers: holds the container, the event aggregator and the
    /// DAL model, and follows the current project's view model and the navigator's UI status.
    /// </summary>
    /// <typeparam name="D">model data</typeparam>
    /// <typeparam name="VM">view model</typeparam>
    /// <typeparam name="S">UI status</typeparam>
    public abstract class BaseController<D, VM, S> : ControllerViewHooks, INotifyPropertyChanged
        where D : class
        where S : class, new()
        where VM : class, IDataViewModel<D, S>
    {
        protected IUnityContainer myContainer;
        protected IEventAggregator myEventAggregator;
        protected IWsDalModel<D, S> myDalModel;
        protected VM myViewModel;

        public event PropertyChangedEventHandler PropertyChanged;

        public IUnityContainer Container => myContainer;

        public IEventAggregator EventAggregator => myEventAggregator;

        /// <summary>
        /// The subscriptions run on the UI thread with a strong reference.
        /// </summary>
        protected BaseController(IUnityContainer container, IWsDalModel<D, S> dalModel)
        {
            myContainer = container;
            myDalModel = dalModel;
            myEventAggregator = container.Resolve<IEventAggregator>();
            myEventAggregator.GetEvent<ProjectChangedEvent<VM>>().Subscribe(OnProjectChanged, ThreadOption.UIThread, true);
            myEventAggregator.GetEvent<NavigatorEvent<D>>().Subscribe(OnUIStatusChanged, ThreadOption.UIThread, true);
            myEventAggregator.GetEvent<UnitsSettingsChangedEvent>().Subscribe(OnUnitSetingsChanged, ThreadOption.UIThread, true);
        }

        /// <summary>
        /// Takes the new project's view model; overrides detach from the old one first.
        /// </summary>
        public virtual void OnProjectChanged(ProjectChangedEventArg<VM> arg)
        {
            myViewModel = arg?.ViewModel;
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>The navigator changed the UI status; nothing to do here.</summary>
        public virtual void OnUIStatusChanged(NavigatorEventArg<D> newStatus)
        {
        }

        /// <summary>The scene is to be redrawn; nothing to do here.</summary>
        public virtual void OnSceneRedraw(bool arg = true)
        {
        }

        /// <summary>The unit settings changed; nothing to do here.</summary>
        protected virtual void OnUnitSetingsChanged(bool obj)
        {
        }
    }
}
