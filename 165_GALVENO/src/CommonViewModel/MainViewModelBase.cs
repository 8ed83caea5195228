/*
 * Base main view model that owns the shared 3D viewport and the commands bound to it. The
 * constructor pulls the region manager and the viewport from the container. Each view command is
 * created lazily, changes the viewport's view or projection and repaints it, and is enabled only
 * while the viewport view is active in the main region. OnExecuteCommand and
 * OnExecuteServiceCommand raise the events of IExecuteCommandEventHandler, recording the active
 * input handler and the active service command as they go.
 */
using System;
using CI.DataModel;
using Prism.Events;
using CI.Common;
using Prism.Regions;
using System.ComponentModel;
using CI.GraphicModel;
using System.Windows.Controls;
using System.Windows;
using CI.Geometry3D;
using System.Linq;
using Prism.Commands;
using GALVENO.MainApplicationProject;
using GALVENO.HandlerBase;
using PrideZa.Settings;
using Unity;
using IIdeaContainer = Unity.IUnityContainer;
using GALVENO.CommonServices;

namespace GALVENO.CommonViewModel
{
    public abstract class MainViewModelBase : NotifyPropertyChangedImpl, IMainViewModel
    {
        private object selectedElement;
        private DelegateCommand<object> viewToolBoxOptionCommand;
        private DelegateCommand<object> viewXCommand;
        private DelegateCommand<object> viewYCommand;
        private DelegateCommand<object> viewZCommand;
        private DelegateCommand<object> viewAXOCommand;
        private DelegateCommand<object> cameraProjectionCommand;

        /// <summary>
        /// Occurs when [execute core command].
        /// </summary>
        public event EventHandler ExecuteHandlerCommand;

        public event EventHandler ExecuteServiceCommand;

        public event EventHandler FinishServiceCommand;

        /// <summary>
        /// The container must return a ViewPort3DHostView for the UserControl name 3DView. Any
        /// other type makes the as-cast yield null, and the next line then throws.
        /// </summary>
        public MainViewModelBase(IIdeaContainer container, IContainerStorage containerStorage)
        {
            Container = container;
            ContainerStorage = containerStorage;
            RegionManager = container.Resolve<IRegionManager>();
            GALVENO.UI.Common.ViewPort3DHostView view = Container.Resolve<UserControl>("3DView") as GALVENO.UI.Common.ViewPort3DHostView;
            ViewPort = view.ViewPort;
        }

        protected IRegionManager RegionManager { get; private set; }

        protected IViewport ViewPort { get; private set; }

        protected IIdeaContainer Container { get; private set; }

        public IContainerStorage ContainerStorage { get; protected set; }

        public CommonServices.ServiceCommandBase ActiveServiceBaseCommand { get; private set; }

        public abstract int SelectedRibbonTabIndex { get; set; }

        /// <summary>
        /// Set by OnExecuteCommand when the executed command is an input handler; it can also be
        /// set publicly.
        /// </summary>
        public IInputHandler ActiveInputHandler { get; set; }

        /// <summary>
        /// Raises PropertyChanged only when the value changes. The comparison on object is by
        /// reference, so two equal boxed values still count as a change.
        /// </summary>
        public virtual object SelectedElement
        {
            get { return selectedElement; }
            set
            {
                if (selectedElement != value)
                {
                    selectedElement = value;
                    this.RaisePropertyChanged("SelectedElement");
                }
            }
        }

        /// <summary>
        /// True when the view registered as ViewPort in MainRegion is one of that region's active
        /// views. Every view command uses this as its can-execute check, so all of them are
        /// disabled while another view is active.
        /// </summary>
        public virtual bool IsActiveViewPort
        {
            get
            {
                var view = RegionManager.Regions["MainRegion"].GetView("ViewPort") as UserControl;
                return RegionManager.Regions["MainRegion"].ActiveViews.Contains(view);
            }
        }

        #region commands

        /// <summary>
        /// Command for executing command when works with singlepart
        /// </summary>
        /// <returns></returns>
        public DelegateCommand<object> ViewToolBoxOptionCommand
        {
            get
            {
                this.viewToolBoxOptionCommand = this.viewToolBoxOptionCommand ?? new DelegateCommand<object>(
                                       (obj) =>
                                       {
                                           bool args = (bool)obj;
                                       },
                                       (dummyObj) => this.IsActiveViewPort);
                return this.viewToolBoxOptionCommand;
            }
        }

        /// <summary>
        /// Command for executing command when works with singlepart
        /// </summary>
        /// <returns></returns>
        public DelegateCommand<object> ViewXCommand
        {
            get
            {
                // Each command field is filled on the first get and reused afterwards, so all
                // bindings share one instance. X, Y and Z map to LeftView, FrontView and TopView,
                // the same mapping the controller's context menu uses. ZoomFit runs before
                // Invalidate, so the repaint shows the refitted view.
                this.viewXCommand = this.viewXCommand ?? new DelegateCommand<object>(obj =>
                {
                    this.ViewPort.TypeOfView = ViewType.LeftView;
                    ViewPort.ZoomFit();
                    ViewPort.Invalidate();
                },
                (dummyObj) => this.IsActiveViewPort);
                return this.viewXCommand;
            }
        }

        /// <summary>
        /// Command for executing command when works with singlepart
        /// </summary>
        /// <returns></returns>
        public DelegateCommand<object> ViewAXOCommand
        {
            get
            {
                this.viewAXOCommand = this.viewAXOCommand ?? new DelegateCommand<object>(obj =>
                {
                    this.ViewPort.TypeOfView = ViewType.IsometricView;
                    ViewPort.ZoomFit();
                    ViewPort.Invalidate();
                },
                (dummyObj) => this.IsActiveViewPort);
                return this.viewAXOCommand;
            }
        }

        /// <summary>
        /// Command for executing command when works with singlepart
        /// </summary>
        /// <returns></returns>
        public DelegateCommand<object> ViewYCommand
        {
            get
            {
                this.viewYCommand = this.viewYCommand ?? new DelegateCommand<object>(obj =>
                {
                    this.ViewPort.TypeOfView = ViewType.FrontView;
                    ViewPort.ZoomFit();
                    ViewPort.Invalidate();
                },
                (dummyObj) => this.IsActiveViewPort);
                return this.viewYCommand;
            }
        }

        /// <summary>
        /// Command for executing command when works with singlepart
        /// </summary>
        /// <returns></returns>
        public DelegateCommand<object> ViewZCommand
        {
            get
            {
                this.viewZCommand = this.viewZCommand ?? new DelegateCommand<object>(obj =>
                {
                    this.ViewPort.TypeOfView = ViewType.TopView;
                    ViewPort.ZoomFit();
                    ViewPort.Invalidate();
                },
                (dummyObj) => this.IsActiveViewPort);
                return this.viewZCommand;
            }
        }

        /// <summary>
        /// Command for executing command when works with singlepart
        /// </summary>
        /// <returns></returns>
        public DelegateCommand<object> CameraProjectionCommand
        {
            get
            {
                // The parameter must be a bool: true selects Perspective and false selects
                // Parallel. Null or any other type makes the unboxing cast throw. Unlike the view
                // commands, this one leaves the zoom unchanged and only repaints.
                this.cameraProjectionCommand = this.cameraProjectionCommand ??
                    new DelegateCommand<object>(
                    (obj) =>
                       {
                           bool isProjectionEnabled = (bool)obj;
                           if (isProjectionEnabled)
                           {
                               this.ViewPort.CameraProjectionType = CameraProjection.Perspective;
                           }
                           else
                           {
                               this.ViewPort.CameraProjectionType = CameraProjection.Parallel;
                           }
                           ViewPort.Invalidate();
                       },
                       (dummyObj) => this.IsActiveViewPort);
                return this.cameraProjectionCommand;

            }
        }
        #endregion commands

        public bool IsAnyActiveInputHandlerInProcess
        {
            get { return ActiveInputHandler == null; }
        }

        /// <summary>
        /// Does nothing when no one subscribes to ExecuteHandlerCommand. A command that implements
        /// IInputHandler becomes ActiveInputHandler; any other command leaves the previous handler
        /// in place. The command is passed as the event sender, and the event args are null.
        /// </summary>
        protected void OnExecuteCommand(Handler command)
        {
            if (ExecuteHandlerCommand != null)
            {
                IInputHandler inputHandlerCommand = command as IInputHandler;
                if (inputHandlerCommand != null)
                {
                    this.ActiveInputHandler = inputHandlerCommand;
                }

                ExecuteHandlerCommand(command, null);
            }
        }

        /// <summary>
        /// Skipped entirely, without updating ActiveServiceBaseCommand, when ExecuteServiceCommand
        /// has no subscribers. FinishServiceCommand is raised first with the previous active
        /// command, which is null on the first call, so listeners close the old service before the
        /// new one is recorded and started. Example: with A active, passing B raises Finish(A),
        /// then Execute(B), and leaves B active.
        /// </summary>
        protected void OnExecuteServiceCommand(ServiceCommandBase servicecommand)
        {
            if (ExecuteServiceCommand != null)
            {
                if (FinishServiceCommand!=null)
                {
                    FinishServiceCommand(ActiveServiceBaseCommand, null);
                }

                this.ActiveServiceBaseCommand = servicecommand;
                ExecuteServiceCommand(servicecommand, null);
            }
        }        
    }
}
