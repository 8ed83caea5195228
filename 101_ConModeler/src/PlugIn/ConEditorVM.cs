using CI.BasicTypes.Base;
using CI.GraphicModel;
using CI.Scene3D.StarterDRW2D;
using CI.SceneDrw2D;
using GALVENO.UI.Common;
using GALVENO.UI.Common.Controls.Ribbon;
using ConModeler.ConnectionPlugIn;
using ConModeler.Data;
using ConModeler.View;
using SyneLin.Common;
using SyneLin.Common.Data;
using SyneLin.Common.PlugIn;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data.PlateEditor;
using SyneLin.Controls;
using SyneLin.WsBase;
using SyneLin.WsBase.FileSystem;
using SyneLin.WsLib;
using SyneLin.WsLib.PlugIn;
using SyneLin.WsLibCssClient;
using SyneLin.WsLibCssService;
using PrideZa.Diagnostics;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xaml;
using Unity;
using Unity.Resolution;

namespace ConModeler.PlugIn {
    public class ConEditorVM : VMController<ConDataContract, ConPresenterSetupWr>, IConEditorVM {
        private IConEditorDAL myService;

        #region Models

        private DiViewModelList<ProjectDataVM> myPrj;
        private DiViewModelList<MaterialVM> myMaterial;
        private DiViewModelList<CssVM> myCrossSection;
        private DiViewModelList<ConnDataVM> myConnection;
        private DiViewModelList<BoltAssemblyDataVM> myBoltAssembly;

        // only for viewModel, code setup ws is fast writing directly to dk file and no necessary cache data
        private DiViewModelList<WsLibDataVM<WsLibData>> myCodeSetup;
        private IDalLibModel myDalLibCodeSetup;


        private ProjectSetupView myProjectStupView = null;

        #endregion
        private bool regenerateAfterSave = false;
       
        public ConEditorVM(IUnityContainer container, IPlugIn owner, IConEditorDAL service) : base(container, owner) {

            myService = service;
            container.RegisterInstance<IConEditorVM>(this);

            // register DF Fastener Hot rolled
            var fastenerWS = new SyneLin.DalLibFastener(Container.Resolve<IWsPipe>(), "Fastener");
            container.RegisterInstance<IDalLibModel>("Fastener", fastenerWS);

            myPrj = new DiViewModelList<ProjectDataVM>(
                 Container,
                 Wrapper[DataType.ProjectData.ToString()],
                (IEnumerable<int>)null
                );

            myCodeSetup = new DiViewModelList<WsLibDataVM<WsLibData>>(
                Container,
                Wrapper[DataType.CodeSetup.ToString()],
                (IEnumerable<int>)null
                );

            myDalLibCodeSetup = new DalWsLib<IWsLib>(Container.Resolve<IWsPipe>(), "LibCodeSetup");


            myMaterial = new DiViewModelList<MaterialVM>(
                Container,
                Wrapper[DataType.Material.ToString()],
                (IEnumerable<int>)null
                );

            myBoltAssembly = new DiViewModelList<BoltAssemblyDataVM>(
                 Container,
                 Wrapper[DataType.BoltAssembly.ToString()],
                (IEnumerable<int>)null
                );

            myCrossSection = new DiViewModelList<CssVM>(
                 Container,
                Wrapper[DataType.CrossSection.ToString()],
               (IEnumerable<int>)null
               );

            myCrossSection.OnChangedActualId += (IDiWrapperCollection a1, int a2, int a3) =>
            {
                this.RaiseMainSceneRegenerate();
            };

            myCrossSection.OnAfterAdd += (CssVM a1) =>
            {
                a1.IsDrawing2DPicture = false;
            };

            myConnection = new DiViewModelList<ConnDataVM>(
                Container,
                Wrapper[DataType.Connection.ToString()],
            (IEnumerable<int>)null
            );

            myConnection.OnChangedActualItem += this.myConnection_OnChangedActualItem;


            ActionCommand = new DelegateCommand<string>(OnAction, CanAction);
            AddCommand = new DelegateCommand<string>(OnAdd);
            CleanCommand = new DelegateCommand(OnClean, CanClean);
            CopyCommand = new DelegateCommand(OnCopy, CanCopy);
            DeleteCommand = new DelegateCommand(OnDelete, CanDelete);
            EditCommand = new DelegateCommand(OnEdit, CanEdit);
            ChangeCommand = new DelegateCommand(OnChange, CanChange);
            SaveCommand = new DelegateCommand(OnSave, CanSave);

            NewConnectionVM = new NewConItemWizard.NewConnItemWizardVM(this, this.myService.WsPipe, container, true);

            NewConnectionVM.OnFinished = () =>
            {
                Container.Resolve<ConModeler.Main.Framework.RibbonBar>().CloseBackStage();
            };
        }

        static private IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("conmodeler.plugin.coneditorvm");

        # region Task

        public DelegateCommand<string> ActionCommand { get; private set; }

        public new ConEditorWr Wrapper {
            get { return (ConEditorWr)base.Wrapper; }
        }

        IConEditorWr IConEditorVM.Wrapper {
            get { return this.Wrapper; }
        }

        public ICommand AddCommand { get; private set; }
        public DelegateCommand CleanCommand { get; private set; }
        public DelegateCommand CopyCommand { get; private set; }
        public DelegateCommand DeleteCommand { get; private set; }
        public DelegateCommand EditCommand { get; private set; }
        public DelegateCommand ChangeCommand { get; private set; }
        public DelegateCommand SaveCommand { get; private set; }

        // Parag 2 cross sections -----------------------------------------------------
        public DiViewModelList<CssVM> CrossSections {
            get { return myCrossSection; }
        }

        // Parag 3 connections -----------------------------------------------------
        public DiViewModelList<ConnDataVM> Connections {
            get { return myConnection; }
        }
        #endregion


        // Parag 4 bolts assembly -----------------------------------------------------
        public DiViewModelList<BoltAssemblyDataVM> BoltAssembly {
            get { return myBoltAssembly; }
        }


        // Parag 5 code setup -----------------------------------------------------
        public WsLibDataVM<WsLibData> CodeSetup {
            get {
                return myCodeSetup.List.First();
            }
        }

        // parag project setup
        public ProjectDataVM ProjectSetup {
            get {
                return myPrj.List.First();
            }
        }

        NewConItemWizard.NewConnItemWizardVM vm;

        public NewConItemWizard.NewConnItemWizardVM NewConnectionVM {
            get { return vm; }
            set {
                vm = value;
                this.OnPropertyChanged("NewConnectionVM");
            }
        }

        public Drawing2DControl Drawing2DControl {
            get { return base.GetMainControl() as Drawing2DControl; }
        }

        #region Views

        // -----------------------------------------------------------
        protected override IWrController<ConDataContract> CreateDataWrapper(IUnityContainer container, IUrService ur) {
            return new ConEditorWr(ur);
        }


        // -----------------------------------------------------------
        protected override void OnDataChanged(DataChangedEventArg arg) {
            bool regenerateScene = false;
            bool sendingDataToPlugin = false;
            bChangedBeforeUpdate = true;

            bool enableUpdateResult = false;

            // changed cross section
            DataChangedEventArg.Rec recs = arg.ContainsRec(DataType.CrossSection.ToString());
            if (!recs.IsEmpty) {
                // if anh css has changed then create 2D picture maybe
                if ((recs.Modif != null && recs.Modif.Any()) || (recs.Delete != null && recs.Delete.Any())) {
                    myPrj.List.First().ChangeVisibility();
                    sendingDataToPlugin = true;
                    enableUpdateResult = true;
                }
                regenerateScene = true;

                if (recs.Add != null && recs.Add.Any())
                    bStopPluginRefresh = false;
            }

            // changed material
            DataChangedEventArg.Rec recm = arg.ContainsRec(DataType.Material.ToString());
            if (!recm.IsEmpty) {
                myPrj.List.First().ChangeVisibility();

                UpdateCssComponent(recm);
                regenerateScene = true;
                sendingDataToPlugin = true;
                enableUpdateResult = true;
                bStopPluginRefresh = false;
            }

            // bolt assemlby
            DataChangedEventArg.Rec recb = arg.ContainsRec(DataType.BoltAssembly.ToString());
            if (!recb.IsEmpty) {
                regenerateScene = true;
                sendingDataToPlugin = true;
                bStopPluginRefresh = false;
            }

            // changed code setup
            DataChangedEventArg.Rec recc = arg.ContainsRec(DataType.CodeSetup.ToString());
            if (recc.Modif != null) {
                var code = myCodeSetup.List.First();
                code.GoRefresh();
                regenerateScene = true;
                sendingDataToPlugin = true;
            }

            // changed selected active connection
            DataChangedEventArg.Rec recConn = arg.ContainsRec(DataType.Connection.ToString());
            if (!recConn.IsEmpty) {
                sendingDataToPlugin = true;
            }
            DataChangedEventArg.Rec recProject = arg.ContainsRec(DataType.ProjectData.ToString());
            if (!recProject.IsEmpty) {
                var per = (base.Owner as PlugInControllerBase);
                if (per != null) {
                    per.RaiseOnChangedReportSetupData();
                }
            }

            (ActionCommand as DelegateCommandBase).RaiseCanExecuteChanged();

            if (sendingDataToPlugin) {
                if (!this.bStopPluginRefresh) {

                    var act = myConnection.ActualItem;

                    if (act != null)
                        ConnectionPlugInRefresh(act.Wrapper, false);
                }


                bStopPluginRefresh = false;
            }

            if (regenerateScene)
                UpdateLoadEfects();

            if (enableUpdateResult)
                myService.DeleteAllResults(null);


            DataChangedEventArg.Rec recReportSetup = arg.ContainsRec(DataType.ReportSetup.ToString());

            if (recReportSetup.Modif != null) {
                var p = (base.Owner as PlugInControllerBase);
                if (p != null) {
                    p.RaiseOnChangedReportSetupData();
                }
            }
        }
        /// <summary>
        /// regenerate loads which are relouted to connection
        /// </summary>
        private void UpdateLoadEfects() {
            foreach (ConnDataVM item in this.Connections) {
                item.UpdateLoadEfects();
            }
        }

        // -----------------------------------------------------------
        /// <summary>
        /// Metoda zjisti jaky material se zmenil a pokud he pouzit v nejake css,
        /// pak metoda zapise do css nove hodnoty a nahlasi zmenu
        ///  </summary>
        /// <param name="matData"></param>
        private void UpdateCssComponent(DataChangedEventArg.Rec matData) {
            if (matData.Modif != null)
                foreach (int idMat in matData.Modif) {
                    MaterialData mdt = null;

                    mdt = this.Wrapper.Materials[idMat].Value as MaterialData;
                    if (mdt != null) {
                        foreach (CssVM cssvm in myCrossSection.List) {
                            CrossSectionData css = cssvm.Wrapper.CssData;
                            if (css.RewriteUsedMaterial(idMat, mdt.IdMprl)) {
                                cssvm.Wrapper.CssData = css;
                                cssvm.Wrapper.CanUpdate();
                            }
                        }
                    }
                }
        }


        public override bool CanEnableTask(string task) {
            if ((ConModeler.Data.TaskID)System.Enum.Parse(typeof(ConModeler.Data.TaskID), task) == ConModeler.Data.TaskID.Materials) {
                return this.Wrapper.Data.Material.Count > 0;
            }
            return base.CanEnableTask(task);
        }

        protected override ConPresenterSetupWr CreateSetupWrapper(IUnityContainer container, IUrService ur) {
            var ret = new ConPresenterSetupWr { };
            ur.RegistreClient(ret);

            ret.OnChanged += DrawingSetup_OnChanged;
            return ret;
        }

        private void DrawingSetup_OnChanged(object sender, string propName, Type propType, object oldValue, object newValue) {
        }

        public override IEnumerable<Control> GetRibbonControls() {
            List<Control> controls = new List<Control>();

            controls.Add(new ProjectItemsGroup() { IsEnabled = false });
            controls.Add(new MprlRibbonGroup() { DataContext = this });
            controls.Add(new AddMaterialGroup() { DataContext = this });
            controls.Add(new ConModeler.View.EditMaterialGroup() { DataContext = this, IsEnabled = !SharedAppData.IsAppUserMode(SyneLin.AppUserModeType.ReadOnly) });

            return controls;
        }


        protected override void SceneProvider(Action<Scene2D> callback) {

            var actualCss = myCrossSection.ActualId;

            myService.SectionScene2D(Wrapper.Data, actualCss, new SectionPresenterSetup(), callback);
        }

        /// <summary>
        /// Control files
        /// </summary>
        /// <returns></returns>
        public override Control GetMainControl() {
            switch (SetupWrapper.ActualTaskID) {
                case ConModeler.Data.TaskID.ProjectData: { return GetProjectDataControl(); }
                case ConModeler.Data.TaskID.Materials: { return GetMaterialControl(); }
                case ConModeler.Data.TaskID.Connection: { return GetMainConnControl(); }
                case ConModeler.Data.TaskID.BoltAssembly: { return new BoltAssemblyView(this); }

                default: {
                        return base.GetMainControl() as Drawing2DControl;
                    }
            }
        }

        public override Control GetDataControl() {
            switch (SetupWrapper.ActualTaskID) {
                case ConModeler.Data.TaskID.ProjectData: {
                        return null;
                    }
                case ConModeler.Data.TaskID.CrossSection: {
                        return GetCssControl();
                    }

                case ConModeler.Data.TaskID.Materials: {
                        if (SelectedMaterial == null) {
                            SelectedMaterial = myCrossSection.ActualItem;
                        }

                        return new MaterialPropertyView() { DataContext = this, IsEnabled = !SharedAppData.IsAppUserMode(SyneLin.AppUserModeType.ReadOnly) };
                    }
                default: {
                        return null;
                    }
            }
        }

        public override Control GetDetailControl() {
            return null;
        }

        #endregion

        protected override void OnSceneRegenerate() {
            var ativetask = SetupWrapper.ActualTaskID;
            switch (ativetask) {
                case ConModeler.Data.TaskID.CrossSection:
                case ConModeler.Data.TaskID.Materials:
                    base.OnSceneRegenerate();
                    break;
                default:
                    break;
            }
        }

        private Control GetCssControl() {
            return new CssView(this);
        }
        bool refreshUIlock = false;

        private Control GetProjectDataControl() {
            if (myProjectStupView == null)
                myProjectStupView = new ProjectSetupView(this);
            else {
                myProjectStupView.Refresh();
            }

            return myProjectStupView;
        }


        MainConView myMainView = null;

        private Control GetMainConnControl() {
            bStopChangedActual = true;
            if (myMainView != null) myMainView.Dispose();

            myMainView = new MainConView(this);
            bStopChangedActual = false;
            return myMainView;
        }

        UserControl myMaterialView = null;

        private Control GetMaterialControl() {
            if (myMaterialView != null) (myMaterialView as IDisposable).Dispose();
            myMaterialView = new MaterialsView() { DataContext = this };
            return myMaterialView;
        }

        #region User logic

        /// <summary>
        /// Metoda je inicializace otevirani dat v modeleru
        /// </summary>
        /// <param name="callback"></param>
        public override void OpenData(Action<bool> callback) {

            if (this.bFirstOpenData) {
                Wrapper.InitializeData(myService.Data);
                InitializeVM();
                bFirstOpenData = false;
            }

            ConModeler.Tools.ISTools.CheckISInfo(this.Data);

            if (callback != null) callback(true);
        }




        /// <summary>
        /// OpenData method extension
        /// </summary>
        private void InitializeVM() {
            myPrj.Refresh(null);
            myMaterial.Refresh(null);
            myCrossSection.Refresh(null);
            myConnection.Refresh(null);
            myCodeSetup.Refresh(null);
            myBoltAssembly.Refresh(null);

            this.InitializeSetup();
            this.SubscribeEvents();
        }

        private void InitializeSetup() {
            myCodeSetup.Refresh(null);
            myCodeSetup.List[0].DalLib = myDalLibCodeSetup;
        }

        private void CleanVM() {
            myPrj.Clean();
            myMaterial.Clean();
            myCrossSection.Clean();
            myBoltAssembly.Clean();
            myCodeSetup.Clean();

            this.UnsubscribeEvents();
        }

        #endregion

        #region Event process
        private void SubscribeEvents() {
            var ea = Container.Resolve<IEventAggregator>();
            ea.GetEvent<UnitsSettingsChangedEvent>().Subscribe(OnUnitSetingsChanged);
        }

        private void UnsubscribeEvents() {
            var ea = Container.Resolve<IEventAggregator>();
            ea.GetEvent<UnitsSettingsChangedEvent>().Unsubscribe(OnUnitSetingsChanged);
        }

        private void OnUnitSetingsChanged(bool obj) {
            var active = SetupWrapper.ActualTaskID;
            switch (active) {
                case ConModeler.Data.TaskID.ProjectData:
                case ConModeler.Data.TaskID.Materials:
                case ConModeler.Data.TaskID.BoltAssembly:
                case ConModeler.Data.TaskID.Connection:
                RefreshUI();
                break;
                default:
                    break;
            }
        }
        #endregion

        public override void UpdateData(Action callback) {
            ConModeler.Tools.ISTools.CheckISInfo(this.Data);
            this.regenerateAfterSave = true;
            CloseData(callback);
        }


        public override void CloseData(Action callback) {
            ConModeler.Tools.ISTools.UpdateISInfo(this.Data, BuildingMode.AISC);
            this.Data.UsersHistory = ServerConverter.DisposeDisk(this.Data.UsersHistory);
            if (myService?.Data?.Connections?.Count > 0) {
                var connectionEditorDAL = new ConnectionEditorDAL(myService.WsPipe);
                connectionEditorDAL.CreateThumbnail();
            }
            if (bChangedBeforeUpdate) {
                SaveActualConnData(() => {
                    bChangedBeforeUpdate = false;
                    if (callback != null) callback();
                });
                return;
            }
            if (callback != null) callback();
        }

        public override void RefreshUI() {
            if (refreshUIlock == false && Owner is ConPlugIn) {
                refreshUIlock = true;
                (Owner as ConPlugIn).RefreshUI();

                if (myConnection.ActualItem != null)
                    myConnection.Refresh(null);

                refreshUIlock = false;
            }
        }

        protected override void OnDispose() {
            CleanVM();
            Wrapper.CleanData();
            base.OnDispose();
        }


        #region ASISTENT FUNCTIONALITY

        public override string TaskID {
            get {
                return SetupWrapper.ActualTaskID.ToString();
            }
            set {
                SetupWrapper.ActualTaskID = (ConModeler.Data.TaskID)Enum.Parse(typeof(ConModeler.Data.TaskID), value);
            }
        }


        private void OnAction(string arg) {
            switch (arg) {
                case "AddConn":
                if (Connections.List.Any()) {
                    this.AddConn();
                } else {
                    this.NewEmptyConn(null);
                }
                break;
                case "EditConn":
                this.EditConn();
                break;
                case "DeleteConn":
                this.DeleteConn();
                break;
                case "CopyConn":
                this.CopyConn();
                break;
                case "CalculateAll":
                this.CalculateAll();
                break;
                case "NewEmpty": {
                        this.NewEmptyConn(null);
                        break;
                    }
                case "Test1Topo": {
                        this.Test1Topo();
                        break;
                    }

                case "Test2Topo": {
                        this.Test2Topo();
                        break;
                    }

                case "BaseTopo.xml":
                case "Frame2DTopo.xml":
                case "Frame3DTopo.xml": {
                        WizardData wd = null;
                        if (Wrapper.Data.CrossSection.Count > 0) {
                            wd = WizardData.Default;
                            wd.Material = Wrapper.Data.Material.Values.First();
                            wd.Code = Wrapper.Data.ProjectData.CountryCode;
                            wd.IsMatEditable = false;
                        }

                        this.TopologyGroup(arg, wd);
                        break;
                    }
                case "CopyBA":
                Wrapper.CopyBoltAssembly(this.myBoltAssembly.ActualItem.Wrapper);
                break;
                case "DeleteBA":
                if (Wrapper.IsUsedBoltAssembly(this.myBoltAssembly.ActualId))
                    MessageDialog.Warning(Properties.Resource.BaIsUsed);
                else
                    Wrapper.DeleteBoltAssembly(this.myBoltAssembly.ActualId);
                break;

                case "CleanBA":
                this.Wrapper.CleanBoltAssembly();
                break;

                case "ChangeBA":
                var wr = this.myBoltAssembly.ActualItem.Wrapper as BoltAssemblyDataWr;
                this.ChangeBoltAssembly(wr);
                break;

                case "Wizard":
                this.NewFromWizard();
                break;

                case "WizardDialog":
                this.NewFromWizard(true);
                break;
                case "OpenMprlEditor":
                this.OpenMrplEditor();
                break;
                case "CopyMaterial":
                    Wrapper.CopyMaterial(this.myMaterial.ActualItem.Wrapper);
                    break;
                case "DeleteMaterial":
                    if (Wrapper.IsUsedThisMaterial(this.myMaterial.ActualId))
                        MessageDialog.Warning(Properties.Resource.MaterialIsUsed);
                    else
                        Wrapper.DeleteMaterial(this.myMaterial.ActualId);
                    break;
                case "CleanMaterial":
                    Wrapper.DeleteUnusedMaterials();
                    break;
                case "ResetParagraphOrder"://reset report paragraph order (debug)
                    Wrapper.ReportSetup.RewriteFrom(ConModeler.ConnectionPlugIn.ReportSetupData.Default);
                    Wrapper.ReportSetup.ParagraphsOrder = ConModeler.ConnectionPlugIn.ReportSetupData.Default.ParagraphsOrder;
                    Wrapper.ReportSetup.AllPropertyRefresh();
                    break;
                default: {
                        break;
                    }
            }
        }

        private void CalculateAll() {
            this.myService.WsPipe.ProgressDialog(SharedAppData.ApplicationName, Properties.Resource.NonlinearAnalysis, true,
                (disp, act) => {
                    new Task(() =>
                    this.myService.CalculateAll(
                        () => {
                            disp.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                                new ThreadStart(() => {
                                    act();
                                })
                                );
                        })).Start();
                });
            this.RefreshUI();
        }


#region Add
        /// <summary>
        /// 
        /// </summary>
        /// <param name="param"></param>
        private void OnAdd(string param) {
            switch (param) {
                case "AddCss": {
                        var newCssId = this.AddCrossSection();
                        if( newCssId >= 0 )
                            SelectedMaterial = CrossSections.List.FirstOrDefault(i => i.Id == newCssId);
                        break;
                    }
                case "AddSteel": {
                        var steelId = this.AddMaterial(MaterialType.fyfuSteel, base.Data.ProjectData.CountryCode);
                        if (steelId >= 0)
                            SelectedMaterial = Material.List.FirstOrDefault(i => i.Id == steelId);
                        break;
                    }
                case "AddConcrete": {
                        var concreteId = this.AddMaterial(MaterialType.fyfuConcrete, base.Data.ProjectData.CountryCode);
                        if (concreteId >= 0)
                            SelectedMaterial = Material.List.FirstOrDefault(i => i.Id == concreteId);
                        break;
                    }


                case "AddBoltGrade": {
                        var bgId = this.AddMaterial(MaterialType.fyfuCustomSteel, base.Data.ProjectData.CountryCode);
                        if (bgId >= 0)
                            SelectedMaterial = Material.List.FirstOrDefault(i => i.Id == bgId);
                        break;
                    }
                case "AddBoltAssembly": {
                        ChangeBoltAssembly(null);
                        break;
                    }
            }
        }
#endregion

#region delegate commands
        // ---------------------------------------------
        private bool CanClean() {
            return SelectedMaterial is MaterialVM || SelectedMaterial is BoltAssemblyDataVM;
        }

        /** <summary>
         *  Delete material or bolt assembly which is not used in any connnection
         *  </summary>
         */

        private void OnClean() {
            switch (SelectedMaterial) {
                case MaterialVM mat: {
                        Wrapper.DeleteUnusedMaterials();

                        if (Material.ActualId != mat.Id) {
                            SelectedMaterial = null;
                        }
                        break;
                    }
                case BoltAssemblyDataVM ba: {
                        Wrapper.CleanBoltAssembly();

                        if (BoltAssembly.ActualId != ba.Id) {
                            SelectedMaterial = null;
                        }
                        break;
                    }
            }
        }

        // ---------------------------------------------
        private bool CanCopy() {
            return SelectedMaterial != null;
        }

        /** <summary>
         *  Copy preselected Css("BeamsList";"ColumnsList";"SegmentsList"),material("Materials"),fastener("BoltGradeList","BoltAssembly") list item.
         *  </summary>
         */

        private void OnCopy() {
            int newId;
            switch (SelectedMaterial) {
                case CssVM css: {
                        newId = Wrapper.CopyCrossSection(css.Wrapper);
                        CrossSections.ActualId = newId;
                        SelectedMaterial = CrossSections.ActualItem;
                        break;
                    }
                case MaterialVM mat: {
                        newId = Wrapper.CopyMaterial(mat.Wrapper);
                        Material.ActualId = newId;
                        SelectedMaterial = Material.ActualItem;
                        break;
                    }
                case BoltAssemblyDataVM bd: {
                        newId = Wrapper.CopyBoltAssembly(bd.Wrapper);
                        BoltAssembly.ActualId = newId;
                        SelectedMaterial = BoltAssembly.ActualItem;
                        break;
                    }
            }
        }

        // ---------------------------------------------
        private bool CanDelete() {
            return SelectedMaterial != null;
        }

        /** <summary>
         *  Delete preselected Css("BeamsList";"ColumnsList";"SegmentsList"),material("Materials"),fastener("BoltGradeList","BoltAssembly") list item.
         *  </summary>
         */

        private void OnDelete() {
            bool isDeleted = false;

            switch (SelectedMaterial) {
                case CssVM css: {
                        TryDeleteCrossSection(css);
                        isDeleted = true;
                        break;
                    }
                case MaterialVM m: {
                        if (Wrapper.IsUsedThisMaterial(m.Id)) {
                            MessageDialog.Warning(Properties.Resource.MaterialIsUsed);
                        }
                        else {
                            Wrapper.DeleteMaterial(m.Id);
                            isDeleted = true;
                        }
                        break;
                    }
                case BoltAssemblyDataVM bd: {
                        if (Wrapper.IsUsedBoltAssembly(bd.Id)) {
                            MessageDialog.Warning(Properties.Resource.BaIsUsed);
                        }
                        else {
                            Wrapper.DeleteBoltAssembly(bd.Id);
                            isDeleted = true;
                        }
                        break;
                    }
            }

            if (isDeleted) {
                SelectedMaterial = null;
            }
        }

        // ---------------------------------------------
        private bool CanEdit() {
            if (!this.MaterialsEditable()) return false;

            switch (SelectedMaterial) {
                case MaterialVM mvm: {
                        return mvm.IsNotUserDefined;
                    }
                case BoltAssemblyDataVM ba: {
                        return !ba.IsUserEdit;
                    }
            }
            return false;
        }

        /** <summary>
         *  Edit preselected BoltAssembly("BoltAssembly") or material("Materials") list item.
         *  </summary>
         */

        private void OnEdit() {
            switch (SelectedMaterial) {
                case MaterialVM mvm: {
                        if (MaterialsEditable())
                            mvm.SetUserDefined();
                        break;
                    }
                case BoltAssemblyDataVM ba: {
                        if (MaterialsEditable())
                            ba.SetUserEdit();
                        break;
                    }
            }


            this.ActualConnDeleteResult();

            EditCommand.RaiseCanExecuteChanged();
            SaveCommand.RaiseCanExecuteChanged();
        }

        // ---------------------------------------------
        private bool CanChange() {
            switch (SelectedMaterial) {
                case CssVM css: return true;
                case MaterialVM mat: return true;
                case BoltAssemblyDataVM ba: return true;
            }
            return false;
        }

        /** <summary>
         *  Change preselected Css("BeamsList";"ColumnsList";"SegmentsList"),material("Materials"),fastener("BoltGradeList","BoltAssembly") list item.
         *  </summary>
         */

        private void OnChange() {
            switch (SelectedMaterial) {
                case CssVM css: {
                        ChangeTypeCrossSection(css,
                            cs => {
                                if (cs != null) {
                                    SelectedMaterial = cs;
                                    cs.Refresh();
                                }
                            }
                            );
                        break;
                    }
                case MaterialVM mat: {
                        if (MaterialsEditable()) {
                            ChangeTypeMaterial(mat,
                                 newVm => {
                                     if (newVm != null) {
                                         SelectedMaterial = newVm;
                                         newVm.Refresh();
                                     }
                                 }
                                 );
                        }
                        break;
                    }
                case BoltAssemblyDataVM ba: {

                        this.ChangeBoltAssembly(ba.Wrapper as BoltAssemblyDataWr);

                        break;
                    }
            }
            this.ActualConnDeleteResult();
        }

        // ---------------------------------------------
        private bool CanSave() {
            switch (SelectedMaterial) {
                case MaterialVM mvm: {
                        return mvm.MprlButtonVisibility == Visibility.Visible;
                    }
                case BoltAssemblyDataVM ba: {
                        return ba.MprlButtonVisibility == Visibility.Visible;
                    }
            }
            return false;
        }

        /** <summary>
         *  Add modification to the database that is used in "BoltAssembly" or "Materials".
         *  </summary>
         */

        private void OnSave() {
            switch (SelectedMaterial) {
                case MaterialVM mvm: {
                        if (MaterialsEditable()) {
                            mvm.Wrapper.OnUpdate();
                            mvm.Refresh();
                            mvm.AddIntoMprl(mat => {
                                if (mat != null) {
                                    mvm.Wrapper.IdMprl = mat;
                                    mvm.Wrapper.OnUpdate();
                                    mvm.Refresh();
                                }
                            });
                        }
                        break;
                    }
                case BoltAssemblyDataVM ba: {
                        if (MaterialsEditable()) {
                            foreach (KeyValuePair<int, DataRec> pair in ba.LibItem.ActualData.Data) {
                                if (pair.Value.TypeValue == TypeValue.Object && pair.Value.Type == "MaterialMprlData") {
                                    MaterialMprlData matId = ba.LibItem.ActualData.ReadObject<MaterialMprlData>(pair.Key);
                                    MaterialVM matVm = Material.List.FirstOrDefault(m => m.Id == matId.Id);
                                    if (!matVm.IsNotUserDefined) {
                                        SyneLin.Controls.MessageDialog.Error(string.Format(ConModeler.Properties.Resource.SaveBoltAssemblyErr, matVm.Name));
                                        return;
                                    }
                                }
                            }
                            ba.AddIntoMprl(retval => {
                                if (retval != null) {
                                    ChangeBoltAssembly(ba.Wrapper as BoltAssemblyDataWr, retval);
                                }
                                else {
                                    MessageDialog.Error(Properties.Resource.SaveUnsuccessful);
                                }
                            });
                        }
                        break;
                    }
            }

            EditCommand.RaiseCanExecuteChanged();
            SaveCommand.RaiseCanExecuteChanged();
        }


        private void OpenMrplEditor() {
            var appWindow = Application.Current.MainWindow;
            var wnd = new SyneLin.MprlEditor.MainWindow { Owner = appWindow };
            wnd.ShowDialog();
        }

        private void NewFromWizard(bool closeBackstage = false) {
            var rb = Container.Resolve<ConModeler.Main.Framework.RibbonBar>();
            NewConnectionVM = new NewConItemWizard.NewConnItemWizardVM(this, this.myService.WsPipe, Container, Connections.Data.Count == 0 && !Material.List.Any());

            NewConnectionVM.OnFinished = () =>
            {
                if (closeBackstage) rb.CloseBackStage();
                if( ( ( this.Owner as ConPlugIn ).ConnectionPlugIn) != null)
                    if (  ( ( this.Owner as ConPlugIn ).ConnectionPlugIn) is ConModeler.ConnectionPlugIn.ConnectionPlugIn cp )
                        cp.EyeshotControl.Viewport.SetViewToHome();
            };

            rb.ShowWizard();
        }

        public void ChangeBoltAssembly(BoltAssemblyDataWr w, FastenerMprlData mprlId) {
            if (mprlId == null) return;
            this.myService.GetBoltAssemblyData(mprlId, dt => {
                if (dt != null) {
                    this.Wrapper.ChangeBoltAssembly(w, dt);
                    this.myBoltAssembly.Refresh(null);
                }
            });
        }


        private void ChangeBoltAssembly(BoltAssemblyDataWr w) {
            FastenerMprlData mprlId;
            if (w != null)
                mprlId = w.MprlId;
            else mprlId = new FastenerMprlData() { Type = SyneLin.MprlModel.FastenerType.fyfu_BOLT_DIN_Hexagonalcup, CountryCode = base.Data.ProjectData.CountryCode };
            MprlNavigator.FastenerTypeDialog(mprlId, id => { this.ChangeBoltAssembly(w, id); }, false);
        }

        /// <summary>
        /// Try create new material
        /// </summary>
        private int AddMaterial(MaterialType materialType, CodeType designCode) {
            MaterialMprlData mmprlId = new MaterialMprlData();
            mmprlId.Type = materialType;
            mmprlId.CountryCode = designCode;
            int newId = -1;

            MprlNavigator.MaterialTypeDialog(mmprlId, id => {
                if (id != null) {
                    MaterialData newMat = new MaterialData() { IdMprl = id };
                    newId = this.Wrapper.AddMaterial(newMat);
                }

            }, false);
            return newId;
        }

        /// <summary>
        /// Action button command CanAction
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        private bool CanAction(string arg) {
            switch (arg) {
                case "Test1Topo":
                case "Test2Topo":
                case "BaseTopo.xml":
                case "WizardDialog":
                case "CalculateAll":
                case "Frame2DTopo.xml":
                case "Frame3DTopo.xml":
                case "AddConn":
                case "NewEmpty":
                case "Wizard":
                case "ResetParagraphOrder":
                return true;
                case "DeleteConn":
                return myConnection.ActualItem != null;
                case "EditConn":
                return myConnection.ActualItem != null;
                case "CopyConn":
                return myConnection.ActualItem != null;

                // bolt tasks
                case "ChangeBA":
                return true;
                case "DeleteBA":
                case "CopyBA":
                return myBoltAssembly.ActualItem != null;
                case "CleanBA":
                return this.Wrapper.UnusedBoltAssembly() != null;
                case "OpenMprlEditor":
                return true;
                case "CopyMaterial":
                case "DeleteMaterial":
                return this.myMaterial.ActualItem != null;
                case "CleanMaterial":
                return true;
            }
            return false;
        }

        public void GetThumbnailDirectory(Action<string> callback) {
            myService.GetProjectDir(dir => callback(System.IO.Path.Combine(dir, CI.Common.DefaultFileNames.ProjectDir, "Thumbnails")));
        }

        #endregion
        #endregion

        #region Reports
        /// <summary>
        /// Create new report task
        /// </summary>
        /// <returns></returns>
        internal Task<DocumentIdentifierData> GetReportTask(CultureInfo culture, TypeReport type) {
            Task<DocumentIdentifierData> tsk = new Task<DocumentIdentifierData>(() => {
                DocumentIdentifierData result = null;

                ParameterOverride param = new ParameterOverride("instance", "MainCon");
                using (WsDalReport<IWsReport, ConReportData> wr = Container.Resolve<WsDalReport<IWsReport, ConReportData>>(param)) {
                    ConReportData dt = new ConReportData();
                    dt.MainData = this.myService.Data;
                    dt.TypeReport = type;
                    dt.RequiredCulture = culture.Name;
                    using (var task = wr.CreateReport(dt)) {
                        task.RunSynchronously();
                        result = task.Result;
                    }
                }
                return result;
            });
            return tsk;

        }
        /// <summary>
        /// Does the app have Advanced mod
        /// </summary>
        /// <returns></returns>
        protected bool AdvancedModuleAvailable() {
            object version;
            if (CI.Common.DE.Instance.Data.TryGetValue(1029, out version) && version != null && (int)version != 0)
                return true;
            else
                return false;
        }

        internal Control GetReportSetupControl(TypeReport type) {
            this.Wrapper.ReportSetup.IsMainReport = true;
            this.Wrapper.ReportSetup.IsBOMReport = type == TypeReport.RBeam;
            this.Wrapper.ReportSetup.IsDetailed = type == TypeReport.RBeam;
            this.Wrapper.ReportSetup.IsDetailedAndBuckling = false;
            this.Wrapper.ReportSetup.IsDetailedAndStiffness = false;
            if (type == TypeReport.RBeam && AdvancedModuleAvailable())
            {
                this.Wrapper.ReportSetup.IsDetailedAndBuckling = true;
                this.Wrapper.ReportSetup.IsDetailedAndStiffness = true;
            }


            var v = new ConModeler.ConnectionPlugIn.ReportSetupControl() { DataContext = this, SetupControl = { EventAggregator = this.EventAggregator } };

            v.AdaptViewToProjectType(type);

            return v;
        }
        #endregion


        #region Materials     
        public DiViewModelList<MaterialVM> Material {
            get { return myMaterial; }
        }

        public List<int> UnusedMaterials() {
            return this.Wrapper.UnusedMaterials();
        }

        public void DeleteUnusedMaterials() {
            this.Wrapper.DeleteUnusedMaterials();
        }

        public void ChangeTypeMaterial(MaterialVM vm, Action<MaterialVM> onAfterchange) {
            CBaseDataWrapperHelper.ChangeTypeMaterial(vm.Wrapper, this.Wrapper.Materials,
                                b => { if (onAfterchange != null) onAfterchange(b ? vm : null); });
        }



        static public void InvokeOnUIThread(Action action, bool synchronous) {
            if (synchronous)
                Application.Current.Dispatcher.Invoke(action);
            else
                Application.Current.Dispatcher.BeginInvoke(action);
        }


        #endregion


        #region Cross Sections           

        public CssVM ActualCSS {
            get {
                return myCrossSection.ActualItem;
            }
        }

        private int AddCrossSection() {
            int csid = -1;
            CrossSectionHelper.NewCrossSectionDialogNavigator(
                   new CssTypeFilter {
                       MaterialFilter = MaterialType.fyfuSteel,
                       CompositeCss = false
                   },
                   this.Wrapper.GetActualMaterial,
                   this.Wrapper.Materials.Count == 0 ? null : this.Wrapper.Materials,
                   Wrapper.Context.Resolve<IDictionary<int, IUnitData>>(),
                   Wrapper.ProjectData.CountryCode,
                   css => {
                       if (css != null) {
                           if (this.Wrapper.CheckSlendernessOfCrossSection(css)) {
                               csid = this.Wrapper.AddCrossSection(css);
                           }
                           else {
                               MessageDialog.Error(ConModeler.Properties.Resource.SlendernessLimitForCss_Error);
                           }
                       }
                   }, true);
            return csid;
        }

        public void AddCrossSection(CssVM sel) {
            this.AddCrossSection();
        }

        private void TryDeleteCrossSection(CssVM css) {
            if (!this.IsUsedCss(css.Id)) {
                this.BeforeDeleteCss(css.Id);

                this.DeleteCrossSection(css);
            }
            else {
                MessageDialog.Warning(SyneLin.Properties.Resources.NoDeleteUsedCss);
            }
        }


        public void DeleteCrossSection(CssVM css) {
            this.Wrapper.CrossSections.DeleteItem(css.IDiWrapper);
        }

        public void CopyCrossSection(CssVM sel) {
            this.Wrapper.AddCrossSection(sel.Wrapper.CssData.CloneValue());
        }



        public void ChangeTypeCrossSection(CssVM vm, Action<CssVM> onAfterchange) {
            CrossSectionHelper.NewCrossSectionDialogNavigator(
                new CssTypeFilter {
                    MaterialFilter = MaterialType.fyfuSteel,
                    CompositeCss = false
                },
             t => {
                 var m = Wrapper.Materials.List.FirstOrDefault(o => o.MatType == t);
                 if (m == null) return null;
                 return m.IdMprl;
             },
             this.Wrapper.Materials.Count == 0 ? null : this.Wrapper.Materials,
                    Wrapper.Context.Resolve<IDictionary<int, IUnitData>>(),
                    Wrapper.ProjectData.CountryCode,
                    css => {
                        if (css != null) {
                            if (this.Wrapper.CheckSlendernessOfCrossSection(css)) {
                                CBaseDataWrapperHelper.RewriteCrossSection(this.Wrapper.CrossSections, css, vm.Id);
                                if (onAfterchange != null) onAfterchange(vm);
                            } else {
                                MessageDialog.Error(ConModeler.Properties.Resource.SlendernessLimitForCss_Error);
                            }
                        }
                    }, true);
        }


        #endregion

        public bool IsUsedCss(int idCss) {
            return this.Wrapper.IsUsedCss(idCss);
        }

        public void BeforeDeleteCss(int idCss) {
            this.Wrapper.BeforeDeleteCss(idCss);
        }

#region Scene container



        public Visibility DebugVisibility {
            get {
#if DEBUG
                return Visibility.Visible;
#else
                return Visibility.Collapsed;
#endif
            }
        }

        public void SetDefaultTask() {
            if (myConnection != null && myConnection.ActualItem != null) {
                Container.Resolve<ConModeler.Main.Framework.RibbonBar>().CloseBackStage();

                var act = myConnection.ActualItem;
                ConnectionPlugInRefresh(act.Wrapper, true); // navigate in taskID
            }
        }


        /// <summary>
        /// Item source for the Right Navigator
        /// </summary>
        public IEnumerable AllMaterials {
            get {
                this.myCrossSection.Header = Properties.Resource.PgCssTask2;
                this.myMaterial.Header = Properties.Resource.Materials;
                this.myBoltAssembly.Header = Properties.Resource.BoltAssemblies;
                return new DiViewModelBase[] { myCrossSection, myMaterial, myBoltAssembly };
            }
        }

        /// <summary>
        /// Selected item in the right navigator
        /// </summary>
        DiViewModelBase selectedMaterial;
        public DiViewModelBase SelectedMaterial {
            get {
                return selectedMaterial;
            }
            set {

                if (selectedMaterial == value) return;

                // clean functionality reset if SelectedMaterial has changed
                switch (selectedMaterial) {
                    case MaterialVM m: {
                        m.CloseLibItem();
                        break;
                    }
                    case BoltAssemblyDataVM b: {
                            b.CloseLibItem();
                            break;
                        }
                    case CssVM c: {
                            c.CloseLibItem();
                            break;
                        }
                    default: {
                            break;
                        }
                }

                switch (value) {
                    case MaterialVM m: {
                            this.Material.ActualItem = m;
                            break;
                        }
                    case BoltAssemblyDataVM b: {
                            BoltAssembly.ActualItem = b;
                            break;
                        }
                    case CssVM c: {
                            CrossSections.ActualItem = c;
                            base.OnSceneRegenerate();
                            break;
                        }
                    case null: {
                            break;
                        }
                    default: {
                            return;
                        }
                }


                selectedMaterial = value;
                this.OnPropertyChanged("SelectedMaterial");
                CleanCommand.RaiseCanExecuteChanged();
                CopyCommand.RaiseCanExecuteChanged();
                DeleteCommand.RaiseCanExecuteChanged();
                EditCommand.RaiseCanExecuteChanged();
                ChangeCommand.RaiseCanExecuteChanged();
                SaveCommand.RaiseCanExecuteChanged();
            }
        }
        #endregion

        #region GCSS Connection plugin

        /// <summary>
        /// Hold the Connectionplugin
        /// </summary>

        IPlugIn myConnectionPlugIn = null;

        public IPlugIn ConnectionPlugIn {
            get { return myConnectionPlugIn; }
            set {
                if (value != null) {
                    if (myConnectionPlugIn != null) {
                        myConnectionPlugIn.OnChangedActualTask -= myConnectionPlugIn_OnChangedActualTask;
                        myConnectionPlugIn.OnChangedData -= this.myConnectionPlugIn_OnChangedData;
                    }
                    myConnectionPlugIn = value;
                    myConnectionPlugIn.OnChangedActualTask += myConnectionPlugIn_OnChangedActualTask;
                    myConnectionPlugIn.OnChangedData += this.myConnectionPlugIn_OnChangedData;
                    myChangedConnectionData = false;
                    bFirstIdleAfterGonnectionPluginSet = false;
                }
                else {
                    if (myConnectionPlugIn != null) {
                        myConnectionPlugIn.OnChangedActualTask -= myConnectionPlugIn_OnChangedActualTask;
                        myConnectionPlugIn.OnChangedData -= this.myConnectionPlugIn_OnChangedData;
                    }
                    myConnectionPlugIn = null;
                    myChangedConnectionData = false;
                    myConnectionDAL = null; // discard inigital state
                }
            }
        }
        bool bChangedBeforeUpdate = true;
        bool bFirstOpenData = true;
        bool bStopPluginRefresh = false;
        bool myChangedConnectionData = false;
        bool bStopChangedActual = false;
        bool bFirstIdleAfterGonnectionPluginSet = true;
        bool bFirsOnIdle = true;

        Tuple<ConnData,ConnectionDataManagerData> myIdleAddItem = null;

        bool bZoomAll = true;
        bool invalidPlaneExceptionReportedToSentry = false;

        public override void OnIdle()
        {
            base.OnIdle();

            if (myIdleAddItem != null)
            {
                var pattern = myIdleAddItem.Item1;
                var data = myIdleAddItem.Item2;
                myIdleAddItem = null;
                AddConnProgress(pattern, data);
                return;
            }

            var firstOnIdle =  bFirsOnIdle;
            bFirsOnIdle = false;

            var p = this.Owner as ConPlugIn;
            if (firstOnIdle && p.IsNewProject){
                bFirsOnIdle = false;
                new WizardDialog(this).ShowDialog();
            }
            else {
                if (!bFirstIdleAfterGonnectionPluginSet) {
                    bFirstIdleAfterGonnectionPluginSet = true;
                    if (myConnection.Data.Count > 0 && this.myConnection.ActualItem != null) {
                        ConnectionPlugInRefresh(this.myConnection.ActualItem.Wrapper, false);
                    }
                }
                else {
                    if (bZoomAll && Control3D != null) {
                        if (Control3D.ActualHeight > 0.000001) // test for senchatest
                        {
                            var scene = Control3D as ConModeler.Eyeshot.Scene3DView;

                            if(SharedAppData.IsAppUserMode(SyneLin.AppUserModeType.DeveloperIdea))
                            {
                                this.GenerateImages4AllItems(scene);
                            }

                            try {

                                scene.Viewport.ZoomFit();
                            }
                            catch (ArgumentException ex) {
                                bool dontReport = false;
                                if (ex.Message == "Invalid plane definition.")
                                {
                                    if (invalidPlaneExceptionReportedToSentry)
                                    {
                                        dontReport = true;
                                        ideaLogger.LogDebug("Suppressed repeated reporting of ArgumentException "
                                            + "with message '" + ex.Message + "' from ZoomFit().");
                                    }
                                    else
                                    {
                                        invalidPlaneExceptionReportedToSentry = true;
                                    }
                                }
                                
                                if (dontReport == false)
                                {
                                    MemoryStream ms = new MemoryStream();
                                    scene.Viewport.SaveFile(ms);
                                    ms.Position = 0;
                                    ideaLogger.LogError("Viewport.ZoomFit() results in exception. ", ex,
                                        a => { a.AppendAttachment("eyeshot_" + scene.Viewport.EyeshotVersion + "_dump.bin", "eyeshot_dump", ms); });
                                }
                            }
                            bZoomAll = false; // prvni automaticky zoom
                        }
                    }
                }
            }

            if( regenerateAfterSave )
            {
                regenerateAfterSave = false;
            }

            if (firstOnIdle && Wrapper.Data.VersionFlags != 0){
                CreateCompatibilityWarningWindow();
            }
        }

        public void SetChangedConnectionFlag() {
            myChangedConnectionData = true;
        }

        private void myConnectionPlugIn_OnChangedData(IPlugIn sender, TypeChanged typeChange) {
            myChangedConnectionData = true;
            if (typeChange == TypeChanged.EndEditCommand) {
                bStopPluginRefresh = true;
                this.myConnectionPlugIn.SaveTempData(true, () => { SaveActualConnData(); });
            }
        }

        void myConnectionPlugIn_OnChangedActualTask(IPlugIn sender, IPlugInTask _old, IPlugInTask _new) {
            if (_old != null && _new == null) {
                this.SaveActualConnData();
            }
        }

        public void SaveActualConnData(Action callback = null) {
            SaveConnData(myConnection.ActualItem, callback);
        }

        private void SaveConnData(ConnDataVM actual, Action callback = null) {
            ConModeler.Tools.ISTools.UpdateISInfo(this.Data, BuildingMode.AISC);
            if (this.myChangedConnectionData) {

                ConnectionDAL.ResultData(ret => {
                    if (actual != null)
                    {
                        if ( Wrapper.SetConnectionPluginData(actual.Wrapper, ret))
                        {
                            actual.Wrapper.CanUpdate();
                        }
                    }

                    myChangedConnectionData = false;
                    if (callback != null) callback();
                });

            }
            else {
                if (callback != null) callback();
            }
        }

        public event Action<bool> OnGcssEnable;

        /// <summary>
        /// Zmena aktualniho connection
        /// </summary>
        /// <param name="_old"></param>
        /// <param name="_new"></param>
        private void myConnection_OnChangedActualItem(ConnDataVM _old, ConnDataVM _new) {
            // uloz zmeny 
            if (this.myConnectionPlugIn != null) {
                myConnectionPlugIn.SaveTempData(true, () => SaveConnData(_old, () => {
                    // mam uz nova data

                    if (!this.bStopChangedActual) {

                        if (_new == null) {
                            this.RaiseConnectionPluginEnable(false);
                            (this.ConnectionPlugIn as ConModeler.ConnectionPlugIn.ConnectionPlugIn).
                                Scene3DClean(() => { OnPropertyChanged("Control3D"); System.GC.Collect(); });
                        }
                        else {
                            this.Wrapper.ReportSetup.ReportRange = ReportSetupData.eReportRange.ProjectAsInConnection;
                            this.Wrapper.ReportSetup.WriteToSource();

                            this.ConnectionPlugInRefresh(_new.Wrapper, false);
                            System.GC.Collect();
                        }
                    }
                }));
            }
        }


        /// <summary>
        /// Raise event OnGcssEnable if plugin dal is refreshed
        /// </summary>
        /// <param name="enable"></param>
        private void RaiseConnectionPluginEnable(bool enable) {
            if (OnGcssEnable != null)
                OnGcssEnable(enable);
        }

        ConnectionDataManagerProviderDAL myConnectionDAL = null;

        public ConnectionDataManagerProviderDAL ConnectionDAL {
            get {
                if (myConnectionDAL == null)
                    myConnectionDAL = new ConnectionDataManagerProviderDAL(this.myService.WsPipe);
                return myConnectionDAL;
            }
        }

        /// <summary>
        /// Uzitecná metoda jak nanovo otevřít Connection plugin
        /// </summary>
        private void ConnectionPlugInRefresh(ConnDataWr _new, bool taskNavigate) {
            myCodeSetup.List[0].CloseLibItem();
            ConnectionDAL.InitializeWS(Wrapper.GetConnectionPluginData(_new), 
                () => {
                    this.RaiseConnectionPluginEnable(true);
                    this.ConnectionPlugIn.Refresh(() => {

                        if (this.ConnectionPlugIn != null)
                            if (this.ConnectionPlugIn.ActualTask != null) {
                                (this.ConnectionPlugIn as ConModeler.ConnectionPlugIn.ConnectionPlugIn).RefreshUI();
                            }
                        (this.ConnectionPlugIn as ConModeler.ConnectionPlugIn.ConnectionPlugIn).Scene3DRegenerate(() => {
                            this.OnPropertyChanged("Control3D");
                            if (taskNavigate) {
                                this.ConnectionPlugIn.ActualTask = this.ConnectionPlugIn.Tasks.FirstOrDefault(obj => obj.ID == TaskIdent.Boltline.ToString());
                            }
                        });
                    });
                }
               );
        }

        public System.Windows.Controls.Control Control3D {
            get {
                if (this.ConnectionPlugIn != null)
                    return (this.ConnectionPlugIn as ConModeler.ConnectionPlugIn.ConnectionPlugIn).EyeshotControl;
                return null;
            }
        }

        private void ZoomAll() {
        }
        #endregion

        internal string FutureConnectionName() {
            return "CON" + this.Wrapper.Connections.FutureItemId;
        }

        /// <summary>
        /// Add new connection
        /// </summary>
        /// <param name="pattern"></param>
        internal void AddConn(ConnData pattern = null, Action<ConnDataWr> beforeRefresh = null) {
            if (pattern == null) {
                pattern = ConnData.Default;
                if (ProjectSetup.Wrapper.CountryCode == CodeType.SH13)
                {
                    pattern.Header.DesignSubcode = AmericanSubcode.LRFD;
                    var i = Wrapper.Connections.List.LastOrDefault();
                    if (i != null)
                    {
                        pattern.Header.DesignSubcode = i.HeaderData.DesignSubcode;
                    }
                }
            }

            // nastav projekt parametry  z ProjectSetupu
            pattern.Header.DesignCode = ProjectSetup.Wrapper.CountryCode;
            pattern.Header.DesignSubcode = ProjectSetup.Wrapper.AmericanSubcode;

            if (string.IsNullOrEmpty(pattern.Header.Name)) {
                pattern.Header.Name = FutureConnectionName();
            }

            bStopChangedActual = true;
            var ikon = this.Wrapper.AddConnection(pattern);
            bStopChangedActual = false;

            var id = Wrapper.Connections.GetAt(ikon);

            if (beforeRefresh != null) beforeRefresh(id);

            this.ConnectionPlugInRefresh(id, true);
        }



        public void AddConnProgress(ConnData pattern, ConnectionDataManagerData data, Action<ConnDataWr> beforeRefresh = null) {
            SyneLin.ImportUI.SplashWndController.ShowSplash(SharedAppData.ApplicationName, Properties.Resource.CreatingConnectionMsg, null);
            try {
                if (pattern == null) {
                    pattern = ConnData.Default;
                    if (ProjectSetup.Wrapper.CountryCode == CodeType.SH13)
                    {
                        pattern.Header.DesignSubcode = AmericanSubcode.LRFD;
                        var i = Wrapper.Connections.List.LastOrDefault();
                        if (i != null)
                        {
                            pattern.Header.DesignSubcode = i.HeaderData.DesignSubcode;
                        }
                    }
                }
                if (string.IsNullOrEmpty(pattern.Header.Name)) {
                    pattern.Header.Name = FutureConnectionName();
                }
                pattern.Header.DesignCode = ProjectSetup.Wrapper.CountryCode;

                bStopChangedActual = true;
                var ikon = this.Wrapper.AddConnection(pattern);
                bStopChangedActual = false;

                var id = Wrapper.Connections.GetAt(ikon);
                if (Wrapper.SetConnectionPluginData(id, data)) {
                    id.CanUpdate();
                }
                if (beforeRefresh != null) beforeRefresh(id);
                ConnectionPlugInRefresh(id, true);
            }
            finally {
                SyneLin.ImportUI.SplashWndController.CloseSplash();
            }
        }


        public void SetDesignCode(CodeType countryCode, AmericanSubcode subcode, Action callback = null) {
            this.myService.CreateDesignCode(new Guid(CodeSetupGUID.GetID(countryCode)),
                                        ret => {
                                            Wrapper.SetDesignCode(countryCode, subcode,ret);
                                            if (callback != null) callback();
                                        }
                                        );
        }

        /// <summary>
        /// New empty connection - random material and
        /// </summary>
        /// <param name="wd"></param>
        public void NewEmptyConn(WizardData wd, Action callback = null) {
            // new steel material and crosssection if it is not assigned

            InitializeSteelMaterial(wd);

            var conn = ConnData.Default;
            if (ProjectSetup.Wrapper.CountryCode == CodeType.SH13)
            {
                conn.Header.DesignSubcode = AmericanSubcode.LRFD;
                var i = Wrapper.Connections.List.LastOrDefault();
                if (i != null)
                {
                    conn.Header.DesignSubcode = i.HeaderData.DesignSubcode;
                }
            }
            if (wd != null) {
                conn.Header.Name = wd.Name;
                conn.Header.Description = wd.Description;
                conn.Header.DesignCode = wd.Code;
            }

            this.AddConn(conn, dt => {
                if (callback != null)
                    callback();
            });
        }

        private void EditConn() {
            var curr = myConnection.ActualItem;
            this.ConnectionPlugInRefresh(curr.Wrapper, true);
        }

        private void DeleteConn() {
            var basic = myConnection.ActualItem;

            if (basic != null && this.ConnectionPlugIn != null) {


                bool dialogResult = false;
                MessageDialog.YesNo(ConModeler.Properties.Resource.BackStage_WarningDelete_Title,
                    string.Format(ConModeler.Properties.Resource.BackStage_WarningDelete_Message, basic.Wrapper.Name), MessageDesign.Exclamation,
                     result => dialogResult = result.GetValueOrDefault());
                if (!dialogResult)
                    return;
                this.myService.DeleteThumbnail(basic.Wrapper.ConnectionId);
                this.myService.RemoveConnectionFromGallery(basic.Wrapper.ConnectionId, () => {
                    (this.ConnectionPlugIn as ConModeler.ConnectionPlugIn.ConnectionPlugIn).RaiseConnectionDeleted(basic.Wrapper.ConnectionId,
                            () => { Wrapper.Connections.DeleteItem(basic.Wrapper); });
                });


            }
        }

        private void CopyConn() {
            int actualId = myConnection.ActualId;
            if (actualId != 0) {
                // vytvor kopii .. refreshnout view

                if (Wrapper.Connections.CloneAt(actualId) is ConnDataWr connCopy) {
                    int counter = 0;
                    string reverse = string.Empty;

                    int i;
                    for (i = connCopy.Name.Length - 1; i > 0; i--) {
                        var c = connCopy.Name[i];
                        if (!Char.IsDigit(c)) break;

                        reverse += c.ToString();
                    }

                    var sb = new StringBuilder();

                    foreach (var c in reverse.Reverse()) {
                        sb.Append(c);
                    }
                    if (sb.Length > 0) {
                        int.TryParse(sb.ToString(), out counter);
                    }

                    string s = connCopy.Name.Substring(0, i + 1);
                    string newName;
                    do {
                        counter++;
                        newName = s + counter.ToString();
                    }
                    while (Wrapper.Connections.List.FirstOrDefault(x => x.Name == newName) != null);    // unique connection name

                    connCopy.Name = newName;
                    connCopy.GenerateNewConnectionID();

                    this.Wrapper.Connections.AddItem(connCopy);
                }
            }
        }

        /// <summary>
        /// Delete results in Connection
        /// </summary>
        public void ActualConnDeleteResult() {
            (this.ConnectionPlugIn as ConModeler.ConnectionPlugIn.ConnectionPlugIn).DeleteResult();

        }

        /// <param name="beamId"></param>
        /// <param name="beamMy"></param>
        public void GetCapacityDesignProperty(out int beamId, out double beamMy) {
            (this.ConnectionPlugIn as ConModeler.ConnectionPlugIn.ConnectionPlugIn).GetCapacityDesignProperty(out beamId, out beamMy);
        }


        #region Materials StartnDart permission

        public bool MaterialsEditable() {
            return !SharedAppData.IsAppUserMode(SyneLin.AppUserModeType.ReadOnly);
        }

        private void CreateCompatibilityWarningWindow()
        {
           var uiList = new List<UIElement>(2);
           if ((Wrapper.Data.VersionFlags & VersionFlags.Version_9_1) > 0)
           { 
               VersionWarningView contentPanel = new VersionWarningView();
               uiList.Add(contentPanel);
           }

           bool val = (Wrapper.Data.VersionFlags & VersionFlags.Bool10_1) > 0;
           bool val10_1_A = (Wrapper.Data.VersionFlags & VersionFlags.Version_10_1) > 0;
           bool val9_1 = (Wrapper.Data.VersionFlags & VersionFlags.Version_9_1) > 0;
           bool val10_1_B = (Wrapper.Data.VersionFlags & VersionFlags.Operation10_1) > 0;

           List<Tuple<string, string>> names;

           if (val || val10_1_A || val9_1 || val10_1_B)
           {
               names = new List<Tuple<string,string>>();
               bool topRead = false, bottomRead = false, top = false, bottom = false;
               //possible cases that will be reported
               foreach (var connection in Wrapper.Data.Connections.Values)
               {
                   foreach (var beam in connection.Beams.Values)
                   {
                       topRead = beam.Data.TryReadBool((int)eParameterID.PLANAR_STIFFENER_SWITCH, ref top);
                       bottomRead = beam.Data.TryReadBool((int)eParameterID.PLANAR_STIFFENER_SWITCH_BOTTOM, ref bottom);
                       if (topRead && bottomRead && (top || bottom))
                       {
                           names.Add(Tuple.Create<string, string>(connection.Header.Name, beam.Name));
                       }
                   }

                   //check commands
                   foreach (var cmd in connection.OpCommands.Values)
                   {
                       if (cmd.CommandId.ToString() == "b068a170-134e-410b-abd3-f352f7a7eaba")//cleat command too custom to link also bool/numeric type
                       {
                           var data = cmd.Data;
                           topRead = data.TryReadBool((int)BasicCleatCommand.CmdParamEnum.CLEAT_FRONT, ref top);
                           bottomRead = data.TryReadBool((int)BasicCleatCommand.CmdParamEnum.CLEAT_BACK, ref bottom);
                           if (topRead && bottomRead && (top || bottom))
                           {
                               names.Add(Tuple.Create<string, string>(connection.Header.Name, cmd.Name));
                           }
                       }
                   }
               }
               if (names.Count > 0)
               {
                   var creator = names.GroupBy(b => b.Item1);
                   var list = creator.
                       Select(b => b.Key + " - " + string.Join(", ", b.Select(x => x.Item2))).
                       ToList();


                   VersionWarningView10_1 contentPanel = new VersionWarningView10_1() { DataContext = list };
                   uiList.Add(contentPanel);
               }
           }

           var flags = Wrapper.Data.VersionFlags;
           if (flags < VersionFlags.Version_10_1_3)
           {
               names = new List<Tuple<string, string>>();
               foreach (var connection in Wrapper.Data.Connections.Values)
               {
                   foreach (var cmd in connection.OpCommands)
                   {
                       if (cmd.Value?.CommandId == typeof(CleatCommand).GUID)
                       {
                           var value = cmd.Value.Name;
                           names.Add(Tuple.Create<string, string>(connection.Header.Name, value));
                       }
                   }
               }
               if (names.Count > 0)
               {
                   var creator = names.GroupBy(c => c.Item1);
                   var list = creator
                       .Select(item =>
                                   item.Key + " - " + string.Join(", ", item.Select(x => x.Item2))).
                       ToList();
                   VersionWarningView20 contentPanel = new VersionWarningView20() { DataContext = list };
                   uiList.Add(contentPanel);
               }
           }

           if (flags < VersionFlags.Version_10_1_7)
           {
               names = new List<Tuple<string, string>>();
               foreach (var connection in Wrapper.Data.Connections.Values)
               {
                   foreach (var cmd in connection.OpCommands.Values.Where(c=>c.IsActive))
                   {
                       
                       if (cmd?.CommandId == SyneLin.Connections.ConnectionCmdTypes.GussetCommandGuid || cmd?.CommandId == SyneLin.Connections.ConnectionCmdTypes.GussetCommand3Guid)
                       {

                           int notchkey = cmd.CommandId == SyneLin.Connections.ConnectionCmdTypes.GussetCommand3Guid ? (int)ConModeler.ConnectionPlugIn.Gusset3Command.GussetCmdParameterEnum.NOTCH_TYPE : (int)GussetCommand.GussetCmdParameterEnum.NOTCH_TYPE;
                           if (cmd.Data?.ContainsId(notchkey) ?? false)
                           {
                               if (cmd.Data.Data[notchkey].Type != "Bool")
                               {
                                   var notchType = cmd.Data.ReadEnum<SyneLin.Connections.Data.GussetNotchType>(notchkey);
                                   if (notchType == SyneLin.Connections.Data.GussetNotchType.T || notchType == SyneLin.Connections.Data.GussetNotchType.L)
                                   {
                                       //if there is a weld pieces of backing bar
                                       bool weldOn = connection.OpCommands.Values.Any(o => o?.CommandId == SyneLin.Connections.ConnectionCmdTypes.GeneralWeldCommandGuid);
                                       weldOn = weldOn ? weldOn : cmd.Data.ContainsId((int)SyneLin.Connections.Data.PlateEditor.PlateEditorCommand.PlateEditorCmdParameterEnum.NEW_PLATE) ? cmd.Data.ReadObject<PlateEditorData>((int)SyneLin.Connections.Data.PlateEditor.PlateEditorCommand.PlateEditorCmdParameterEnum.NEW_PLATE)?.Operations?.Count > 0 : false;
                                       if (weldOn)
                                       {
                                           var value = cmd.Name;
                                           names.Add(Tuple.Create<string, string>(connection.Header.Name, value));
                                       }
                                   }
                               }

                           }
                       }
                   }
               }
               if (names.Count > 0)
               {
                   var creator = names.GroupBy(c => c.Item1);
                   var list = creator
                       .Select(item =>
                                   item.Key + " - " + string.Join(", ", item.Select(x => x.Item2))).
                       ToList();
                   VersionWarningView21 contentPanel = new VersionWarningView21() { DataContext = list };
                   uiList.Add(contentPanel);
               }
           }
          
           if (uiList.Count > 0)
           {
               uiList.Insert(0, new VersionWarningHeader());
               var ctrl = new VersionWarningControl() { Contents = uiList};
               var wnd = new WelcomeWindow() { Content = ctrl, Owner = MessageDialog.DefaultOwner as System.Windows.Window, Title = SyneLin.WsBase.Properties.Resources.CompatibilityWarning };
               ctrl.ContinueClicked += (object s, EventArgs e) => { wnd.Close(); };
               ctrl.CancelClicked += (object s, EventArgs e) => { Application.Current.MainWindow.Close(); };
               wnd.ShowDialog();
               this.myService.DeleteAllResults(null);
           }
        }

        #endregion

        #region Topology

        /// <summary>
        /// NEw connection from Group topology
        /// </summary>
        /// <param name="arg"></param>
        /// <param name="wd"></param>
        internal void TopologyGroup(string arg, WizardData wd, Action<bool> callback = null) {
            this.ConnectionDAL.ReadGroupeTopologyXML(arg, ret => {
                if (ret != null) {
                    if (ret.ListConnections.Count > 0) {
                        new TopoSelectDialog(ret, tc => {
                            if (tc != null)
                                AddTopology(tc, wd, b => {
                                    if (callback != null)
                                        callback(b);
                                });
                            else {
                                if (callback != null) callback(false);
                            }
                        }).Show();
                    }
                }
            });
        }

        private void Test1Topo() {
            this.ConnectionDAL.ReadGroupeTopologyXML("BaseTopo.xml", ret => {
                if (ret != null)
                    if (ret.ListConnections.Count > 0) {
                        new TopoSelectDialog(ret, sel => {
                            if (sel != null)
                                AddTopology(sel, null);
                        }).Show();
                    }
            });
        }

        private void Test2Topo() {
            ConModeler.ConnectionPlugIn.TopologyConnectionGroupe tcs = ConModeler.ConnectionPlugIn.TopologyConnectionGroupe.ReadXML("c:\\temp\\TestSaveTopo.xml");
            AddTopology(tcs.ListConnections[0], null);
        }


        private void AddTopology(TopologyConnection topo, WizardData wd, Action<bool> calback = null) {
            if (wd == null) {
                wd = WizardData.Default;
                wd.Code = ProjectSetup.Wrapper.CountryCode;
            }


            // init steel material
            InitializeSteelMaterial(wd);

            this.ConnectionDAL.CreateNewDataFromTopology(topo,
                new Dictionary<int, MaterialData>(Wrapper.Data.Material),
                new Dictionary<int, CrossSectionData>(Wrapper.Data.CrossSection),
                Wrapper.Data.BoltAssemblyForSerialization, FutureConnectionName(), wd.Code, (ret) => {
                    if (ret != null) {
                        var conn = ConnData.Default;
                        conn.Header = ret.Data.HeaderData;
                        if (wd != null) {
                            conn.Header.Name = wd.Name;
                            conn.Header.Description = wd.Description;
                            conn.Header.DesignCode = wd.Code;
                            if (wd.Code == CodeType.SH13)
                            {
                                conn.Header.DesignSubcode = AmericanSubcode.LRFD;
                                var i = Wrapper.Connections.List.LastOrDefault();
                                if (i != null)
                                {
                                    conn.Header.DesignSubcode = i.HeaderData.DesignSubcode;
                                }
                            }
                        }
                        if (Wrapper.Connections.Count == 0) { // waiting until data in projectmanager occurs
                            myIdleAddItem = new Tuple<ConnData, ConnectionDataManagerData>(conn, ret);
                            if (calback != null)
                                calback(true);
                        }
                        else {
                            AddConn(conn, nwr => {
                                if (nwr != null) {
                                    var rett = Wrapper.SetConnectionPluginData(nwr, ret);    //presenter rewritten
                                    if (rett) {
                                        nwr.CanUpdate();
                                    }
                                    if (calback != null)
                                        calback(rett);
                                }
                                else {
                                    if (calback != null)
                                        calback(false);
                                }
                            });
                        }
                    }
                    else if (calback != null) calback(false);
                });
        }

        private void InitializeSteelMaterial(WizardData wd) {
            if (wd != null && wd.IsMatEditable) {
                var mw = new MaterialDiWrapper(null);

                mw.Initialize(wd.Material, 0, null, false);
                this.Wrapper.Materials.AddItem(mw);
            }
            if (!this.Wrapper.ContainsSteelMaterial())
                this.Wrapper.AddSteelDefaultMaterial();
        }

        /// <summary>
        /// Wizard custom data for new connection
        /// </summary>
        public class WizardData : ICloneable {
            public WizardData() {

            }

            public CodeType Code {
                get;
                set;
            }

            public AmericanSubcode Subcode {
                get;
                set;
            }

            public MaterialData Material {
                get; set;
            }

            public string Name {
                get; set;
            }

            public string Description {
                get; set;
            }

            public bool IsMatEditable {
                get; set;
            }

            static public WizardData Default {
                get {
                    return new WizardData { Code = CodeType.fyfuCSACode, Material = new MaterialData { IdMprl = MaterialMprlData.DefaultSteel(CodeType.fyfuCSACode) },
                        Name = null, Description = null, IsMatEditable = true
                    };
                }
            }

            /// <summary>
            /// Member wise only
            /// </summary>
            /// <returns></returns>
            public object Clone() {
                return this.MemberwiseClone();
            }
        }
        #endregion

        private void GenerateImages4AllItems(ConModeler.Eyeshot.Scene3DView scene)
        {
            var commandLineArgs = System.Environment.GetCommandLineArgs();
            if (commandLineArgs.Length > 1 && File.Exists(commandLineArgs[1]))
            {
                string pathOrg = commandLineArgs[1];

                string cameraFile = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(pathOrg), "Camera.txt");
                if (File.Exists(cameraFile) == false) cameraFile = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.IO.Path.GetDirectoryName(cameraFile)), "Camera.txt");
                if (File.Exists(cameraFile) == false) cameraFile = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.IO.Path.GetDirectoryName(cameraFile)), "Camera.txt");

                scene.Viewport.CameraProjectionType = (CameraProjection)Enum.Parse(typeof(CameraProjection), "Ortho");

                if (File.Exists(cameraFile))
                {
                    var strs = File.ReadAllLines(cameraFile);
                    try
                    {
                        double r1 = double.Parse(strs[0], System.Globalization.CultureInfo.InvariantCulture);
                        double r2 = double.Parse(strs[1], System.Globalization.CultureInfo.InvariantCulture);
                        double r3 = double.Parse(strs[2], System.Globalization.CultureInfo.InvariantCulture);
                        double r4 = double.Parse(strs[3], System.Globalization.CultureInfo.InvariantCulture);
                        scene.Viewport.CameraRotation = new Tuple<double, double, double, double>(r1, r2, r3, r4);
                    }
                    catch (Exception ex)
                    {
                        ideaLogger.LogDebug("Parsing read lines from file to points failed", ex);
                    }

                    try
                    {
                        CameraProjection i = (CameraProjection)Enum.Parse(typeof(CameraProjection), strs[4]);
                        scene.Viewport.CameraProjectionType = i;
                    }
                    catch (Exception ex)
                    {
                        ideaLogger.LogDebug("Parsing read line from file to CameraProjection failed", ex);
                    }
                }

                var filename = System.IO.Path.GetFileNameWithoutExtension(pathOrg);


                scene.Viewport.ZoomFit();
                scene.Viewport.HideOriginSymbol();
                scene.Viewport.HideCoordinateSymbol();

                // Main
                for (int index = 0; index < this.Connections.List.Count; index++ )
                {
                    if (index > 0)
                        this.Connections.ActualItem = this.Connections.List[index];

                    var editorVM = (this.ConnectionPlugIn as ConModeler.ConnectionPlugIn.ConnectionPlugIn).VMController as ConModeler.ConnectionPlugIn.ConnectionEditorVM;
                    editorVM.DisplayLoad = false;
                    editorVM.DisplayMemberLabel = false;
                    editorVM.DisplayPlateLabel = false;
                    editorVM.DrawBeamLCS = false;
                    editorVM.RaiseMainSceneRegenerate();
                    this.myConnection.Refresh(null);

                    using (var bmp = GALVENO.UI.Common.BitmapHelper.ResizeBitmap(scene.Viewport.RenderToBitmap(1000, 1000), new System.Drawing.Size(500, 500)))
                    {
                        bmp.Save(string.Format("{0}-{1}-{2}.png", filename, this.Connections.ActualItem.Id, this.Connections.ActualItem.Name));
                    }
                }

                Application.Current.Shutdown();
            }
        }
    }
}
