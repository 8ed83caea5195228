using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CI.GraphicModel;
using ConModeler.ConnectionPlugIn.DataContract;
using ConModeler.Eyeshot;
using SyneLin.Common;
using SyneLin.Common.PlugIn;
using SyneLin.WsBase;
using Unity;
using LayoutSettings = DRDModeler.DRDPlugIn.LayoutSettings;
using CurrentExtremState = ConModeler.ConnectionPlugIn.ExtremCase;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// The connection editor's view model (the view model of <see cref="ConnectionPlugIn"/>): it keeps
    /// the connection's data wrapper (<see cref="ConnectionEditorWr"/>, recorded through the editor's
    /// DAL), the drawing setup, the lists of the members and the load effects, and one child view
    /// model for each task. The lists follow the wrapper's collections by themselves.
    /// </summary>
    public class ConnectionEditorVM : VMControllerMulti<ConnectionDataContract, ConnectionDrawingSetupWr, TaskIdent>, IConnectionEditorVM
    {
        private IConnectionEditorDAL myService;
        private DiViewModelList<BeamVM> myBeams;
        private DiViewModelList<LoadEffectDataVM> myLoads;
        private DiViewModelBase mySelectedDiViewModel;
        private string myFloatingToolTip;
        private Scene3DView myEyeshot;

        public ConnectionEditorVM(IUnityContainer container, IPlugIn owner) : base(container, owner)
        {
            container.RegisterInstance<IConnectionEditorVM>(this);
            myBeams = new DiViewModelList<BeamVM>(container, null, null);
            myLoads = new DiViewModelList<LoadEffectDataVM>(container, null, null);
        }

        /// <summary>The connection's data wrapper.</summary>
        public new ConnectionEditorWr Wrapper => (ConnectionEditorWr)base.Wrapper;

        IWrController<ConnectionDataContract> IConnectionEditorVM.Wrapper => base.Wrapper;

        /// <summary>The recorder of the data's changes (the data wrapper).</summary>
        public IWrDataRecorder Recorder => DataRecorder;

        /// <summary>The connection's data.</summary>
        public ConnectionDataContract Data => Wrapper.Data;

        public IConnectionEditorDAL Service => myService;

        public DiViewModelList<BeamVM> Beams => myBeams;

        public DiViewModelList<LoadEffectDataVM> Loads => myLoads;

        /// <summary>The item that the property views show.</summary>
        public DiViewModelBase SelectedDiViewModel
        {
            get { return mySelectedDiViewModel; }
            set
            {
                if (mySelectedDiViewModel == value)
                    return;
                mySelectedDiViewModel = value;
                RaisePropertyChanged(nameof(SelectedDiViewModel));
            }
        }

        /// <summary>The hint shown beside the cursor while a pick is waited for ("": none).</summary>
        public string FloatingToolTip
        {
            get { return myFloatingToolTip; }
            set
            {
                myFloatingToolTip = value;
                RaisePropertyChanged(nameof(FloatingToolTip));
            }
        }

        /// <summary>The 3D view of the connection, which every task shows (made when first asked for).</summary>
        public Scene3DView Eyeshot => myEyeshot ?? (myEyeshot = new Scene3DView());

        /// <summary>The viewport of the 3D view.</summary>
        public IViewport GetViewport() => Eyeshot.Viewport;

        /// <summary>The heights of the tasks' pictures (the editor's layout, the same as the DRD editor's).</summary>
        public LayoutSettings Layout { get; } = new LayoutSettings();

        public eConnectionTransparency Transparency
        {
            get { return SetupWrapper.Transparency; }
            set
            {
                if (SetupWrapper.Transparency == value)
                    return;
                SetupWrapper.Transparency = value;
                RaisePropertyChanged(nameof(Transparency));
            }
        }

        /// <summary>Raised when the check results of the connection change.</summary>
        public event PropertyChangedEventHandler CheckResultsChanged;

        public IVMControllerChild GeometryVM => GetChild(TaskIdent.Geometry.ToString());

        public IVMControllerChild LoadsVM => GetChild(TaskIdent.Loads.ToString());

        protected override IWrController<ConnectionDataContract> CreateDataWrapper(IUnityContainer container, IUrService ur)
        {
            myService = container.Resolve<IConnectionEditorDAL>();
            ConnectionEditorWr wrapper = new ConnectionEditorWr(ur, myService);
            // The task view models find the DAL through the data recorder of this container.
            container.RegisterInstance<IWrDataRecorder>(wrapper);
            container.RegisterInstance<IConnectionEditorWr>(wrapper);
            return wrapper;
        }

        protected override ConnectionDrawingSetupWr CreateSetupWrapper(IUnityContainer container, IUrService ur)
        {
            ConnectionDrawingSetupWr setup = new ConnectionDrawingSetupWr();
            ur.RegisterRetainedWrapper(setup);
            return setup;
        }

        protected override void CreateChilds(Dictionary<TaskIdent, IVMControllerChild> childVM)
        {
            childVM[TaskIdent.Geometry] = new TaskGeometryVM(this);
            childVM[TaskIdent.Loads] = new TaskLoadsVM(this);
            childVM[TaskIdent.Design] = new TaskDesignVM(this);
            childVM[TaskIdent.Check] = new TaskCheckVM(this);
            childVM[TaskIdent.BOM] = new TaskBomVM(this);
        }

        /// <summary>Reads the connection through the DAL, then sets the lists and the tasks up on it.</summary>
        public override void OpenData(Action<bool> callback)
        {
            myService.ReadData(ok =>
            {
                if (!ok)
                {
                    callback?.Invoke(false);
                    return;
                }
                base.OpenData(callback);
            });
        }

        protected override void InitializeDataContract(bool bStart)
        {
            myBeams.Initialize(Wrapper.Beams, null);
            myLoads.Initialize(Wrapper.Loads, null);
            if (myLoads.ActualItem == null && myLoads.Items.Count > 0)
                myLoads.ActualItem = myLoads.Items.First();
            base.InitializeDataContract(bStart);
        }

        protected override void CleanDataContract()
        {
            base.CleanDataContract();
            SelectedDiViewModel = null;
            myBeams.Clear();
            myLoads.Clear();
        }

        /// <summary>The connection's data changed: the check results are no longer valid.</summary>
        public void ItemDataChanged()
        {
            SetupWrapper.AnalysisResultsReady = false;
            OnCheckResultsChanged();
            OnChangedConnItem?.Invoke();
        }

        /// <summary>The results of the connection changed: the result tasks read them again.</summary>
        public void OnRefreshResults()
        {
            OnCheckResultsChanged();
        }

        /// <summary>The connection of the id is gone from the project: the DAL drops its data.</summary>
        public void RaiseConnectionDeleted(Guid connId, Action callback)
        {
            myService.RaiseConnectionDeleted(connId, callback);
        }

        protected override void OnDispose()
        {
            base.OnDispose();
            myBeams.Dispose();
            myLoads.Dispose();
        }

        private void OnCheckResultsChanged()
        {
            CheckResultsChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CheckResultsChanged)));
        }

        private List<NonconformityVM> myAnalysisNonconformity;
        private SyneLin.Common.PlugIn.Drawing2DControl myLegendControl;

        /// <summary>Raised when the connection item changes (the geometry view reads its checks again).</summary>
        public event Action OnChangedConnItem;

        /// <summary>The load effect that the tasks show (the loads list's actual item; its id is the drawing's load case).</summary>
        public LoadEffectDataVM ActualItemLoadCase
        {
            get { return myLoads.ActualItem; }
            set
            {
                myLoads.ActualItem = value;
                SetupWrapper.ActualIdLoadCase = value == null ? 0 : value.Id;
                RaisePropertyChanged(nameof(ActualItemLoadCase));
            }
        }

        /// <summary>The nonconformities that stopped the analysis (null: none), which the summary shows.</summary>
        public List<NonconformityVM> AnalysisNonconformity
        {
            get { return myAnalysisNonconformity; }
            set
            {
                myAnalysisNonconformity = value;
                RaisePropertyChanged(nameof(AnalysisNonconformity));
            }
        }

        /// <summary>The buckling analysis has results for the drawing's load case (as the DAL last answered).</summary>
        public bool BucklingAnalysisResultsReady { get; private set; }

        /// <summary>The legend of the check results' picture (made when first asked for, its toolbar hidden).</summary>
        public SyneLin.Common.PlugIn.Drawing2DControl LegendControl
        {
            get
            {
                if (myLegendControl == null)
                {
                    myLegendControl = new SyneLin.Common.PlugIn.Drawing2DControl();
                    myLegendControl.SceneControl.ToolbarActions = CI.ControlLibraryWpf.SceneControl2D.ToolbarAction.None;
                }
                return myLegendControl;
            }
        }

        /// <summary>The summary (the results' nonconformities) is shown again.</summary>
        public void RaiseSummaryList()
        {
            RaisePropertyChanged(nameof(AnalysisNonconformity));
        }

        /// <summary>The legend of the check task's results is drawn again from the DAL's legend scene.</summary>
        public void RaiseLegendRegenerate()
        {
            TaskCheckVM check = GetChild(TaskIdent.Check.ToString()) as TaskCheckVM;
            if (check == null || check.CheckResultsDataAll() == null)
                return;
            LegendControl.DrawingRegenerate(callback => myService.LegendScene(SetupWrapper.GetValue(), check.Setup.GetValue(), check.CheckResultsDataAll(), callback));
        }

        /// <summary>Asks the DAL whether the buckling analysis has results; the callback (if any) gets the answer.</summary>
        public void CheckBucklingAnalysisResultsReady(Action<bool> callback)
        {
            myService.BucklingAnalysisResultsReady(SetupWrapper.GetValue(), ready =>
            {
                BucklingAnalysisResultsReady = ready;
                RaisePropertyChanged(nameof(BucklingAnalysisResultsReady));
                callback?.Invoke(ready);
            });
        }

        /// <summary>The design task (the operations of the connection).</summary>
        public TaskDesignVM DesignVM => GetChild<TaskDesignVM>(TaskIdent.Design.ToString());

        /// <summary>What the 3D scene presents of the results; a change draws the scene again.</summary>
        public eSelectedPresentation SelectedPresentation
        {
            get { return SetupWrapper.Data.SelectedPresentation; }
            set
            {
                if (SetupWrapper.Data.SelectedPresentation == value)
                    return;
                SetupWrapper.Data.SelectedPresentation = value;
                RaisePropertyChanged(nameof(SelectedPresentation));
                RaiseMainSceneRegenerate();
            }
        }

        /// <summary>An item of the connection changed: the scene is drawn again, then the callback runs.</summary>
        public void ItemChangedSceneRegenerate(Action callback)
        {
            SetupWrapper.SceneAction = eSceneAction.Refresh;
            RaiseMainSceneRegenerate();
            callback?.Invoke();
        }

        /// <summary>The 3D view is emptied, then the callback runs.</summary>
        public void Scene3DClean(Action callback)
        {
            Eyeshot.Viewport.Clear();
            callback?.Invoke();
        }

        /// <summary>The member and the bending moment that the capacity design of the connection is made for (the DAL's answers).</summary>
        public void GetCapacityDesignProperty(out int beamId, out double beamMy)
        {
            int id = 0;
            double my = 0.0;
            myService.GetCapacityDesignPropertyBeam(b => id = b);
            myService.GetCapacityDesignPropertyMy(m => my = m);
            beamId = id;
            beamMy = my;
        }

        /// <summary>In the extreme mode of the check task, the actual load case follows the task's actual row.</summary>
        public void SetCurrentExtremCaseItemData()
        {
            TaskCheckVM check = GetChild(TaskIdent.Check.ToString()) as TaskCheckVM;
            if (check != null && check.Setup.CurrentExtremCaseItemData == (int)CurrentExtremState.Extreme)
                check.SetActualItemLoadCase();
        }
    }
}
