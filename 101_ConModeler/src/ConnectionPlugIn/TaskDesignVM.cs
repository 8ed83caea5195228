/*
 * Drives the design (operations) task of the connection editor: it wraps the owner's operation and
 * dissipative-zone lists, answers ribbon and toolbar actions, and keeps the owner's scene setup in
 * line with what the user selects. Actions arrive as strings in OnAction, are gated by CanAction,
 * and mostly end in owner wrapper calls or recorder self-modifications that go through the
 * data-provider service. A change of the selected operation refreshes the pre-design menu, the
 * plate-editor entries, the scene setup ids and command availability. Other flows cover adding
 * bolted operations, applying templates and design items, finding missing welds, and a
 * plate-editor round trip that passes anchors through coordinate transforms both ways.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using CI.ApplicationSettings.PreDesign;
using CI.Common;
using GALVENO.UI.Common.Selection;
using ConModeler.ConnectionPlugIn.Commands;
using ConModeler.ConnectionPlugIn.Commands.Templates;
using ConModeler.ConnectionPlugIn.DataContract;
using ConModeler.ConnectionPlugIn.Main;
using ConModeler.ConnectionPlugIn.Main.Commands;
using ConModeler.ConnectionPlugIn.PreDesign;
using ConModeler.DataProviderService;
using ConModeler.Plugin.IpcService;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.PDesign;
using SyneLin.Connections.Data.PlateEditor;
using SyneLin.Common.PlugIn;
using SyneLin.Common;
using ConModeler.PlateEditor.DataContract;
using SyneLin.Controls;
using SyneLin.PlugIn.Framework;
using SyneLin.WsBase;
using SyneLin.WsBase.DiUtilities;
using SyneLin.WsLib.PlugIn;
using SyneLin.WsLibCssClient;
using SyneLin.WsBase.CommandsGUI;
using GALVENO.Services.NonConformity;
using SyneLin.Connections.NonConformity;
using PrideZa.Diagnostics;
using ConModeler.Properties;
using ConModeler.PlateEditor;
using System.Windows.Threading;
using SyneLin.MprlModel;
using System.Threading;
using SyneLin.WsLibCssService;
using Microsoft.Win32;
using System.IO;
using System.Text;
using ConDesignBrowserUI;
using PrideZa.SolutionProposer;
using SyneLin.WsLib;
using Unity;
using PrideZa.ConDesignProposer;
using PrideZa.ConDesignProposer.Common;
using PrideZa.Diagnostics.PluginAdapter;
using Prism.Events;
using System.Windows.Controls.Primitives;
using static SyneLin.Connections.Data.ConnectionCmdData;
using Telerik.Windows.Controls;
using SyneLin.Controls.PropertyGrid;
using GALVENO.Services.Geometry;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Child task view model of ConnectionEditorVM. It holds no model data of its own: every list
    /// and setup value it touches is read from or written to the owner (myOwner) and its Wrapper,
    /// SetupWrapper and Recorder.
    /// </summary>
    public class TaskDesignVM : VMControllerChild<ConnectionEditorVM, DesignSetupDataWr, IConnectionEditorDAL>, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared by all instances and created with AutoFlush; it records NavigationClickEvent
        /// entries for ribbon actions and the errors caught in OnAction.
        /// </summary>
        private static readonly IIdeaLogger ideaLogger = PrideZa.Diagnostics.IdeaDiagnostics.GetLogger("conmodeler.plugin.design", LoggerCreationOptions.AutoFlush);

       
        /// <summary>
        /// The provider is resolved once here and later used by UpdatePreDesignMenu. Both list view
        /// models wrap the owner's wrapper collections, and their actual-item events feed the scene
        /// setup ids.
        /// </summary>
        public TaskDesignVM(ConnectionEditorVM owner) : base(owner)
        {
            _preDesignCommandProvider = owner.Container.Resolve<IPreDesignCategoryProvider>();
            PlateEditorCommand = new Prism.Commands.DelegateCommand<DataWrapper<PlateEditorData>>(OnPlateEditorCommand);
            PreDesignCommand = new Prism.Commands.DelegateCommand<Category?>(OnPreDesignCommand);
            OpCommands = new DiViewModelList<OpCommandVM>(Container, myOwner.Wrapper.OpCommands);
            OpCommands.OnChangedActualItem += OpCommands_OnChangedActualItem;
            DissipativeZones = new DiViewModelList<DissipativeItemVM>(Container, myOwner.Wrapper.DissipativeZones);
            DissipativeZones.OnChangedActualItem += DissipativeZones_OnChangedActualItem;

            // Removed again in OnDispose, so the owner does not keep a disposed instance alive
            // through this handler.
            owner.CheckResultsChanged += OnCheckResultsChanged;
        }


        /// <summary>
        /// The setter raises PropertyChanged on every assignment, even when the same list is
        /// assigned again; PreparePlateEditorDataCollection relies on this to rebind.
        /// </summary>
        public IList<DataWrapper<PlateEditorData>> PlateEditorItems
        {
            get => _plateEditorItems;
            set
            {
                _plateEditorItems = value;
                OnPropertyChanged(nameof(PlateEditorItems));
            }
        }

        /// <summary>
        /// Filled by UpdatePreDesignMenu from the provider for the current operation's command id,
        /// or set to an empty list when no operation is selected.
        /// </summary>
        public IList<Category> PreDesignCategories
        {
            get => _preDesignItems;
            set
            {
                _preDesignItems = value;
                OnPropertyChanged(nameof(PreDesignCategories));
            }
        }


        /// <summary>
        /// The parameter can be null: PreparePlateEditorDataCollection adds a single null entry for
        /// a plate-editor operation that has no PlateEditorData records.
        /// </summary>
        public Prism.Commands.DelegateCommand<DataWrapper<PlateEditorData>> PlateEditorCommand { get; set; }
        public Prism.Commands.DelegateCommand<Category?> PreDesignCommand { get; set; }

        #region Commands
        /// <summary>
        /// The static constructor runs before any instance exists, so CommandNameVsId is filled
        /// before OnAction or AddOpCmd can read it.
        /// </summary>
        static TaskDesignVM()
        {
            InitializeCommandMaps();
        }

        /// <summary>
        /// Maps action strings that start with '*' to command id strings. OnAction uses it to pick
        /// the command to add and to decide whether an unmatched action falls back to the base
        /// class.
        /// </summary>
        private static Dictionary<string, string> CommandNameVsId;



        /// <summary>
        /// Kvuli lokalizaci potrebuji imena comandu ulozit do neceho co je nezavisle na jazyku
        /// nemuzu pouzit <see cref="SyneLin.Connections.ConnectionCmdTypes"/> protoze tam jsou jen guidy bez prefixu *
        /// </summary>
        private static void InitializeCommandMaps()
        {

            // Every key starts with '*', which is the same form AddOpCmd builds with "*" + name.
            // The default ordinal comparer is used, so a lookup such as "*rib" finds no entry.
            CommandNameVsId = new Dictionary<string, string>()
            {

            { "*BasePlate",           "56f869bd-ee80-473a-ba50-ba63d11b1268"},
            { "*CutBeamBeam",         "bcae7b49-2eba-4cf0-824e-5254d24a37a5"},
            { "*CutPlate",            "d0873661-dd20-4aa0-bbe9-370df692caaa"},
            { "*Widener",             "c95777e9-c5d6-4701-97ae-cc28a9bf7ad1"},
            { "*Rib",                 "6187c14e-2e64-42fd-b5f9-165e75cb5bac"},
            { "*Stiffener",           "6dcb734a-a964-4a82-94b7-1e80b7431d46"},
            { "*Gusset",              "d585d285-627c-4552-8c5d-b2f507f991d5"},
            { "*Gusset3",             "541bb4fd-11b1-4782-a88b-6c057e61ed5c"},
            { "*GussetPlate",         "56fef089-6b7e-47c9-81b7-9023c82b5e76"},
            { "*Opening",             "041ca0f5-7c16-44d2-840a-5b21d550b54f"},
            { "*Plate2Plate",         "b74c799e-51b0-4f57-8017-1721e6110221"},
            { "*EndPlate",            "e34a6399-a8cc-41d6-beeb-bbaaa2a81f6f"},
            { "*EndPlateOnFlanges",   "7f1c1f04-51ec-422b-ba60-bcae72adcd16"},
            { "*FinPlate",            "83c24564-2dc5-44b6-91a3-e117a2382c87"},
            { "*FinPlate2",            "1f8d42a4-4b1f-443f-877f-05c106305bd6"},
            { "*TonguePlate",         "a2b89329-ece7-4e70-b814-93d51ee922e6"},
            { "*TonguePlate2",        "d6e74e67-a252-4bf9-8148-7c115cb1adf5"},
            { "*GeneralPlate",        "a7418c52-367a-4a88-91f6-d163335400aa"},
            { "*ConnectorGrid",       "484ca5b7-3b1d-47e0-af63-b4d37a508a9d"},
            { "*Stub",                "eb8a86f6-89cc-4060-9cd1-82fc24eb5c1e"},
            { "*Splice",              "57ec3f76-1c83-492e-b5b4-26973f28efe8"},
            { "*Cleat",               "460ce8c5-9f97-466c-8c32-a0607b4777e0"},
            { "*WorkPlane",           "42bcf790-dd87-4774-a8cf-9c7fa26f509a"},
            { "*GeneralWeld",         "48eaad94-b6f8-4102-a466-3c32db68b329"},
            { "*AddedMember",         "b068a170-134e-410b-abd3-f352f7a7eaba"},
            { "*CutBeam",             "7d534c4a-65b2-4daa-9a38-b77979fef4e0"},
            { "*Solid",               "b2a109e7-a932-4eb5-8b4a-1fc884db24d6"},
            { "*TimberGussetPlate",   "d4bf0fcb-30b0-4c9d-9d1c-36ea28671940"},
            { "*TimberConnectingPlate",   "059fd5aa-8ba8-4de3-9a5e-16659a2f1d6c"},
            { "*LineSupport",      "87fecb47-20ec-4b2f-a8bd-f082fe932f9c"},
            };
            
        }



        /// <summary>
        /// Stores the chosen part type and data record, then runs the "PlateEditor" action, which
        /// reaches StartPlateEditor through OnAction. A null wrapper clears the selection, so
        /// StartPlateEditor uses the command's own plate-editor and anchoring properties.
        /// </summary>
        void OnPlateEditorCommand(DataWrapper<PlateEditorData> dataWrapper)
        {
            if (dataWrapper == null)
                SelectedPlateEditorData = null;
            else
                SelectedPlateEditorData = new Tuple<PartType, DataRec>(dataWrapper.Value.PartType, dataWrapper.Data);
            ActionCommand.Execute("PlateEditor");
        }

        /// <summary>
        /// Pre-designs the currently selected operation with the highest-priority rule of the
        /// chosen category. A null category is rejected with ArgumentNullException; a null
        /// ActualItem still reaches PreDesign and gives it a null operation.
        /// </summary>
        private void OnPreDesignCommand(Category? preDesignCategory)
        {
            if (preDesignCategory != null)
            {
                var cat = preDesignCategory.GetValueOrDefault();

                PreDesign(this.OpCommands.ActualItem, PreDesignType.OneWithHighestPriority, cat);
            }
            else
                throw new ArgumentNullException(nameof(preDesignCategory));

        }

        /// <summary>
        /// Treat Dissipativite Zones is SceneChanged
        /// </summary>
        private void DissipativeZones_OnChangedActualItem(DissipativeItemVM arg1, DissipativeItemVM arg2)
        {
            // Every change of the selected zone forces a scene refresh. The id falls back to 0
            // when the selection is cleared.
            myOwner.SetupWrapper.SceneAction = eSceneAction.Refresh;
            myOwner.SetupWrapper.ActualDissipativeItemId = arg2?.Id ?? 0;

        }

        public DiViewModelList<OpCommandVM> OpCommands { get; private set; }
        public DiViewModelList<DissipativeItemVM> DissipativeZones { get;  }

        /// <summary>
        /// arg1 is the item that was selected before and arg2 is the new one. The pre-design menu
        /// and plate-editor entries are rebuilt for arg2 first, then the scene setup is updated and
        /// command states are re-evaluated.
        /// </summary>
        private void OpCommands_OnChangedActualItem(OpCommandVM arg1, OpCommandVM arg2)
        {
            UpdatePreDesignMenu();
            PreparePlateEditorDataCollection();


            LibCmdBaseVM libitem2 = arg2?.LibItem;

            myOwner.SetupWrapper.SceneAction = eSceneAction.Refresh;
            // 0 stands for "no operation selected" in the scene setup; the same rule applies to
            // the dissipative item id.
            myOwner.SetupWrapper.ActualIdOfOPCommand = (arg2 != null) ? arg2.Id : 0;
            // DetailedView is re-raised only when the command type changes or an item is selected
            // where none was before. For example, EndPlate to FinPlate raises it, two operations
            // of the same type do not, and a change from an item to none does not.
            if (arg1 != null && arg2 != null && arg1.Wrapper.CommandId != arg2.Wrapper.CommandId ||
                arg1 == null && arg2 != null)
            {
                OnPropertyChanged("DetailedView");
            }
            // Several CanAction cases (DeleteOpCmd, CopyOpCmd, PlateEditor) depend on ActualItem,
            // so their buttons have to be re-queried after every selection change.
            ActionCommand.RaiseCanExecuteChanged();
           
           if (arg1 != arg2)
            {
             
                // The library item of the previously selected operation is closed only when the
                // selection actually moved to a different item.
                arg1?.CloseLibItem();
            }
        }
   
        #endregion

        #region implementation of  DiViewModelController<DesignSetupDataWr>

        /// <summary>
        /// Creates the task's setup object and registers it with the service passed in. The
        /// OnChanged subscription goes to a handler with an empty body.
        /// </summary>
        protected override DesignSetupDataWr CreateSetup(IUnityContainer unityContainer, IUrService urService)
        {
            DesignSetupDataWr setup = new DesignSetupDataWr();
            urService.RegistreClient(setup);
            setup.OnChanged += Setup_OnChanged;
            return setup;
        }

        private void Setup_OnChanged(object sender, string propName, Type propType, object oldValue, object newValue)
        {

        }
        #endregion

        #region Called by Owner

        /// <summary>
        /// Reloads both list view models from the owner's wrapper before re-querying command
        /// availability; bStart does not affect what happens.
        /// </summary>
        public override void InitializeVM(bool bStart)
        {

            OpCommands.Refresh();
            DissipativeZones.Refresh();

            ActionCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Cleans only the operation list; DissipativeZones is not touched here.
        /// </summary>
        public override void CleanVM()
        {
            this.OpCommands.Clean();
        }

        /// <summary>
        /// Runs whenever the task becomes active. It selects the first load if none is selected,
        /// resets the extreme-case flag of the check task when it equals 1 and reloads its results,
        /// and then picks the load case shown in the scene.
        /// </summary>
        public override void Enter()
        {
            base.Enter();
            if (myOwner.Loads.ActualItem == null && !myOwner.Loads.IsEmpty)
            {
                myOwner.Loads.ActualItem = myOwner.Loads.List[0];
            }
            // The direct casts throw InvalidCastException if the Check child is not a TaskCheckVM.
            // When the value is 1 it is set back to 0 before the results are fetched, so the
            // reload happens once per switch.
            if (((TaskCheckVM)myOwner.ChildTasks[TaskIdent.Check]).Setup.CurrentExtremCaseItemData == 1)
            {
                ((TaskCheckVM)myOwner.ChildTasks[TaskIdent.Check]).Setup.CurrentExtremCaseItemData = 0;
                ((TaskCheckVM)myOwner.ChildTasks[TaskIdent.Check]).GetDesignCheckResults(null);
                myOwner.OnRefreshResults();
            }
            // A negative index means the check task has no extreme load case for a plate, so the
            // scene uses the id of the load the user selected instead.
            int indexLoadCase = ((TaskCheckVM)myOwner.ChildTasks[TaskIdent.Check]).PlateExtremIdLoadCase();
            if(indexLoadCase < 0)
            {
                myOwner.SetupWrapper.ActualIdLoadCase = myOwner.Loads.ActualId;
            }
            else
            {
                myOwner.SetupWrapper.ActualIdLoadCase = indexLoadCase;
            }
            myOwner.RaiseSummaryList();

            // When analysis results are ready and the model is drawn as wireframe, the
            // presentation is switched to All so the results are visible.
            if(myOwner.SetupWrapper.AnalysisResultsReady && myOwner.Transparency == eConnectionTransparency.Wireframe)
            {
                myOwner.SelectedPresentation = eSelectedPresentation.All;
            }
        }

      

        /// <summary>
        /// Reacts only to the record names cnBeam, cnOpCommand and cnDissipativeItem; changes to
        /// other records are ignored here.
        /// </summary>
        public override void OnDataChanged(DataChangedEventArg arg)
        {
            DataChangedEventArg.Rec beamRec = arg.ContainsRec("cnBeam");
            DataChangedEventArg.Rec opRec = arg.ContainsRec("cnOpCommand");
            DataChangedEventArg.Rec dissipativeItemRec = arg.ContainsRec("cnDissipativeItem");

            // A beam change can alter any operation, so the same refresh as for an operation
            // change is done: the current operation reloads, then the menu, the plate-editor
            // entries and command states are rebuilt.
            if (!beamRec.IsEmpty || !opRec.IsEmpty)
            {
                if (OpCommands.List.Any() == true && OpCommands.ActualItem != null)
                {
                    OpCommands.ActualItem.Refresh();
                }
                UpdatePreDesignMenu();
                PreparePlateEditorDataCollection();
                ActionCommand.RaiseCanExecuteChanged();
            }

            if (!beamRec.IsEmpty)
            {
                UpdateDissipativeItems();
            }

            // A change to a dissipative item alters load effects, so the Loads task is asked to
            // recompute them. The direct cast throws if that child is not a TaskLoadsVM.
            if (!dissipativeItemRec.IsEmpty)
            {
                ((TaskLoadsVM)myOwner.ChildTasks[TaskIdent.Loads]).UpdateLoadEfects();
            }
        }

        #region Implementation of IShellPanel

        private void UpdateDissipativeItems()
        {
        }

        /// <summary>
        /// Raised by the owner when check results change; it re-notifies LegendView and has the
        /// owner rebuild its summary list.
        /// </summary>
        private void OnCheckResultsChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(nameof(LegendView));
            myOwner.RaiseSummaryList();
        }

        /// <summary>
        /// Controls are added in the order they appear on the ribbon: the project group, the base
        /// class controls, then save-over, loads, gallery, templates, check, advanced, XML edit and
        /// new groups. Groups bound to myOwner, to this or to the loads view model get their
        /// commands from that DataContext.
        /// </summary>
        public override void AddRibbonControls(List<Control> controls, TypeRibbon typeRibbon)
        {
            IVMControllerChild loadsWr = myOwner.LoadsVM;

            var proj = new ProjectItemsGroup()
            {
                IsEnabled = SharedAppData.IsCustomUIMode(1)
            };
            controls.Add(proj);
            
            base.AddRibbonControls(controls, typeRibbon);

            var saveOverRb = new WsDataRibbonGroup(canSaveOver: true);
            controls.Add(saveOverRb);

            Control gloa = new LoadOperationGroup() { DataContext = myOwner };
            controls.Add(gloa);

            Control glop = new GalleryGroup() { DataContext = myOwner };
            controls.Add(glop);
            Control gtem = new TemplatesGroup() { DataContext = this };
            controls.Add(gtem);

            Control gch = new CheckOperationGroup() { DataContext = myOwner, IsEnabled = SharedAppData.IsCustomUIMode(4) };
            controls.Add(gch);
            Control gmás = new AdvancedModeGroup { DataContext = loadsWr, IsEnabled = SharedAppData.IsCustomUIMode(4)};
            controls.Add(gmás);

            Control gX = new LoadXMLEditGroup { DataContext = loadsWr, IsEnabled = SharedAppData.IsCustomUIMode(64) };
            controls.Add(gX);

            Control gn = new NewGroup { DataContext = this };
            controls.Add(gn);
        }
        #endregion

        /// <summary>
        /// Reads and writes the owner's layout, so the picture height is kept by the owner and
        /// survives re-creating this view model.
        /// </summary>
        public GridLength HeightPicture
        {
            get => myOwner.Layout.DesignHeightPicture;
            set => myOwner.Layout.DesignHeightPicture = value;
        }

        /// <summary>
        /// The data panel is the owner's shared control rather than one built for this task.
        /// </summary>
        public override System.Windows.Controls.Control GetDataControl()
        {

            return myOwner.DiViewModelControl;
        }

        /// <summary>
        /// Builds a new ContentControl on every read, so each DetailedView notification yields a
        /// fresh image. The file name comes from Item2 of the operation table entry for the command
        /// id; for example "NoOp.png" becomes the pack path
        /// "/ConModeler;component/Images/Cmd/NoOp.png". An empty name gives null, which shows
        /// nothing.
        /// </summary>
        public Control DetailedView
        {
            get
            {

                string imagePath = "NoOp.png";
                if (OpCommands.ActualItem != null)
                {
                    imagePath = ConnectionEditorWr.OperationtTable[OpCommands.ActualItem.Wrapper.CommandId].Item2;
                }
                if (string.IsNullOrEmpty(imagePath))
                {
                    return null;
                }
                imagePath = "/ConModeler;component/Images/Cmd/" + imagePath;
                ContentControl content = new ContentControl
                {
                   
                    Content = new System.Windows.Controls.Image
                    {
                        Stretch = System.Windows.Media.Stretch.Uniform,
                        Source = new BitmapImage(new Uri(imagePath, UriKind.RelativeOrAbsolute))
                    }
                };
                return content;
            }

        }

        public Control LegendView
        {
            get
            {
                return null;
            }
        }
        #endregion

        #region Called by Model

        /// <summary>
        /// The 3D scene control is owned by the owner and shared between tasks.
        /// </summary>
        public override Control GetMainControl()
        {
            return myOwner.Eyeshot;
        }

        /// <summary>
        /// Sets the view type from the runtime type of the selected view model, then asks the
        /// service to redraw the design scene. A selection of any other type keeps the previous
        /// view type.
        /// </summary>
        public override void OnSceneRegenerate()
        {
            DiViewModelBase selDiV = myOwner.SelectedDiViewModel;

            switch (selDiV)
            {
                case BeamVM dpVM:
                    myOwner.SetupWrapper.ActualViewType = TaskIdent.Geometry;
                    break;
                case LoadEffectDataVM dpVM:
                    myOwner.SetupWrapper.ActualViewType = TaskIdent.Loads;
                    break;
                case OpCommandVM dpVM:
                    myOwner.SetupWrapper.ActualViewType = TaskIdent.Operations;
                    break;
                case DissipativeItemVM dpVM:
                    myOwner.SetupWrapper.ActualViewType = TaskIdent.DissipativeItems;
                    break;
                default:
                    break;
            }

            // The as-cast gives null instead of throwing, so the scene is regenerated without
            // check setup data when no TaskCheckVM exists.
            var checkTask = myOwner.ChildTasks[TaskIdent.Check] as TaskCheckVM;
            CheckSetupData checkSetupData = null;

            if (checkTask != null)
                checkSetupData = checkTask.Setup.GetValue();
            
            myService.SceneRegenerateDesign(null, myOwner.SetupWrapper.GetValue(), checkSetupData);
            
        }

        List<SyneLin.Connections.NonConformity.IConnectionModelNonconformity> nonconformity;
        /// <summary>
        /// Compares by reference, so only a new list instance raises PropertyChanged; changing the
        /// items of the current list does not.
        /// </summary>
        public List<SyneLin.Connections.NonConformity.IConnectionModelNonconformity> Nonconformity
        {
            get => nonconformity;
            set 
            {
                if(nonconformity != value)
                {
                    nonconformity = value;
                    OnPropertyChanged(nameof(Nonconformity));
                }
            }
        }

        /// <summary>
        /// Keeps only the IConnectionModelNonconformity items and gives each operation the ones
        /// whose OperationId equals its Id. Operations without issues, and the overall list when it
        /// is empty, get null rather than an empty list, so bindings can test for null.
        /// </summary>
        internal void SetNonconformityIssues(INonConformityIssues nonconformities)
        {
            var nonconformity = nonconformities.NonConformity.OfType<IConnectionModelNonconformity>().ToList();

            foreach (var operationVM in OpCommands.List)
            {
                var opNonconformities = nonconformity.Where(err => err.OperationId == operationVM.Id).ToList();
                operationVM.Nonconformity = opNonconformities.Any() ? opNonconformities : null;
            }

            Nonconformity = nonconformity.Any() ? nonconformity : null;
        }

        /// <summary>
        /// Selects the operation that owns the picked scene entity and makes it the owner's
        /// selected view model as well.
        /// </summary>
        internal void OnEntitySelected(CMEntityInfo entity)
        {
            long opId = entity.OperationID;
            // When bit 0x40000000 is set, only the low 16 bits are kept as the operation id; for
            // example 0x40000005 becomes 5. Ids without that bit are used unchanged.
            if ((opId & 0x40000000) > 0)
            {
                opId = opId & 0x000000000000ffff;
            }

            // When no operation has that id, the current selection stays as it is.
            var selOp = OpCommands.List.FirstOrDefault(x => x.Id == opId);
            if (selOp != null)
            {
                OpCommands.ActualItem = selOp;
                myOwner.SelectedDiViewModel = selOp;
            }            
           
        }

        public override void SceneProvider(Action<CI.SceneDrw2D.Scene2D> callback)
        {
            
        }
        /// <summary>
        /// Works on the last operation in the list, so it must be called right after an operation
        /// is appended; on an empty list Last() throws InvalidOperationException. The order
        /// matters: the library item is initialized first, the data is recorded as a PreDesign
        /// transaction, then pre-design with valid values runs and the view model reloads.
        /// </summary>
        internal void InitializeCommand()
        {
          
            InitLibItem(OpCommands.List.Last());

            myOwner.Recorder.SelfModification(TaskTable.TransactionID(TaskIdent.Operations, "PreDesign"), OpCommands.List.Last().IDiWrapper.Value as OpCommandData);
            PreDesign(OpCommands.List.Last(), PreDesignType.ValidValues, Category.Default);
            OpCommands.List.Last().Refresh();
        }

        /// <summary>
        /// Central dispatcher for every action string of this task. Any exception thrown
        /// synchronously in a branch is logged with the action name and shown in a message box, so
        /// a failing action does not escape to the command binding.
        /// </summary>
        protected override void OnAction(string arg)
        {
            try
            {
                // When arg is not a key of the map, commandId stays null; the default branch uses
                // this to decide whether the action adds an operation or goes to the base class.
                CommandNameVsId.TryGetValue(arg, out var commandId);

                switch (arg)
                {
                    case "*BasePlate":
                    case "*FinPlate2":
                    case "*Gusset":
                    case "*Splice":
                    case "*Gusset3":
                    case "*Plate2Plate":
                    case "*TonguePlate":
                    case "*EndPlate":
                    case "*FinPlate":
                    case "*EndPlateOnFlanges":
                    case "*TimberGussetPlate":
                    case "*TonguePlate2":
                    case "*ConnectorGrid":
                    case "*Stub":
                    case "*Cleat":
                    case "*TimberConnectingPlate":
                        // These operations need a bolt assembly. CanBoltAssembly may first ask the
                        // user for a fastener, and the operation is added and initialized only
                        // when its callback reports true.
                        CanBoltAssembly(b =>
                        {
                            if (b)
                            {
                                ideaLogger.LogEventInformation(new NavigationClickEvent("Add operation " + arg.TrimStart('*'), "button"));
                                myOwner.Wrapper.AddOpCommand(null, commandId);
                                InitializeCommand();
                            }
                        });
                        break;
                    case "AddBeam":
                        // The direct cast throws if GeometryVM is not a TaskGeometryVM. The new
                        // beam is based on the beam currently selected there.
                        TaskGeometryVM gvm = (TaskGeometryVM)myOwner.GeometryVM;
                        gvm.AddBeam(gvm.Beams.ActualItem);
                        break;
                    case "AddLoad":
                        ((TaskLoadsVM)myOwner.LoadsVM).AddLoad(null);
                        break;
                    case "NewOpCmd":
                        AddOpCmd();
                        break;
                    case "AddDissipativeItem":
                        AddDissipativeItem();
                        break;
                    case "CopyOpCmd":
                        // Copies the selected operation by passing its wrapper as the source;
                        // CanAction enables this only while ActualItem is not null.
                        myOwner.Wrapper.AddOpCommand(OpCommands.ActualItem.Wrapper);
                        break;
                    case "DeleteOpCmd":
                        DeleteOpCmd(OpCommands.ActualItem);
                        break;
                    case "CleanOpCmd":
                        ClearOpCommands();
                        break;
                    case "ExportTemplateOpCmd":
                    case "SaveAsTemplateOpCmd":
                    // The empty action string shares the template export branch. The service
                    // returns a pair; when both parts are null nothing is saved, otherwise only
                    // Item1 is written.
                    case "":
                        myService.CreateConnectionBrowserTemplate(myOwner.Eyeshot.Viewport, (templateData) =>
                        {
                            if (templateData.Item1 == null && templateData.Item2 == null)
                                return;
                            // The save dialog is posted to the application dispatcher because WPF
                            // dialogs must be shown on the UI thread. FileMode.Create overwrites
                            // an existing file, and Encoding.Unicode writes UTF-16 with a byte
                            // order mark.
                            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)(() =>
                            {
                                SaveFileDialog dlg = new SaveFileDialog();
                                dlg.Filter = Resource.ConTemplateFileFromat;

                                if (dlg.ShowDialog() == true)
                                {

                                    using (var fs = new FileStream(dlg.FileName, FileMode.Create, FileAccess.Write))
                                    using (var writer = new StreamWriter(fs, Encoding.Unicode))
                                    {
                                        writer.Write(templateData.Item1);
                                        writer.Flush();
                                    }

                                }
                            }));
                        });

                        break;

                    // Asks for a template file first; cancelling the dialog returns before any
                    // bolt or material change is made.
                    case "ApplyTemplateFromFile":
                        {
                            bool selectFile = arg.Equals("ApplyTemplateFromFile");
                            string templateFileName = null;

                            if (selectFile)
                            {
                                // Configure open file dialog box
                                OpenFileDialog dlg = new OpenFileDialog();
                                dlg.Filter = Resource.ConTemplateFileFromat;
                                dlg.CheckFileExists = true;
                                dlg.Multiselect = false;

                            // Show open file dialog box
                            Nullable<bool> result = dlg.ShowDialog();

                                // Process open file dialog box results
                                if (result == true)
                                {
                                    templateFileName = dlg.FileName;
                                }
                                else
                                {
                                    return; //cancel
                                }
                                
                            }

                            // The template is applied only after a bolt assembly exists. If the
                            // wrapper has no steel material, a default steel is added in its own
                            // "AddMat" transaction, and the template is applied from the save
                            // callback so the material exists by then.
                            CanBoltAssembly(cb =>
                            {
                                if (cb)
                                {
                                    //add material if not in wrapper.materials

                                    if (myOwner.Wrapper.Materials.List.FirstOrDefault(m => m.MatType == SyneLin.WsLibCssService.MaterialType.Steel) == null)
                                    {
                                        myOwner.Wrapper.Recorder.Open(TaskTable.TransactionID(TaskIdent.Model, "AddMat"));
                                        myOwner.Wrapper.AddMaterial(myOwner.Wrapper.GetDefaultMaterial(SyneLin.WsLibCssService.MaterialType.Steel), false);
                                        myOwner.Wrapper.Recorder.Save(false, matRes =>
                                        {
                                            DoApplyTemplate(templateFileName);
                                        });
                                    }
                                    else
                                    { //if has any material

                                        DoApplyTemplate(templateFileName);
                                    }
                                }
                            });
                        }
                        break;
                    case "ApplyTemplateOpCmd":
                        ideaLogger.LogEventInformation(new NavigationClickEvent("Apply template", "button"));
                        // A null file name from SelectTemplate means the user made no choice. The
                        // template's operation identifiers are loaded to find out whether any of
                        // them has settings worth asking about.
                        myService.SelectTemplate(templateFileName =>
                        {
                            if (templateFileName != null)
                            {
                                myService.GetOperationIdentsFromTemplate(templateFileName, identLst =>
                                { //loading operation identifiers from template
                                    // With adjustable settings, a 500x400 settings window is shown
                                    // and the template is applied with the committed settings only
                                    // on OK; Cancel applies nothing. Without settings the template
                                    // is applied directly.
                                    if (identLst != null && identLst.Any() && TemplateSettingVM.IsAnySetting(identLst))
                                    {
                                        SimpleWindow dia = new SimpleWindow
                                        {
                                            Height = 400,
                                            Width = 500,
                                            Header = Resource.Setting
                                        };
                                        TemplateSettingVM vM = new TemplateSettingVM(Owner.Wrapper, myOwner.Container, identLst);

                                        dia.Content = new TemplateSettingControl { DataContext = vM };

                                        dia.ShowDialog(SimpleWindowButton.Ok_Cancel);
                                        if (dia.DialogResult.HasValue && dia.DialogResult.Value)
                                        {
                                            vM.Commit();
                                            var setting = vM.CreateTemplateSetting();

                                            DoApplyTemplate(templateFileName, setting);
                                        }
                                    }
                                    else
                                    {
                                        DoApplyTemplate(templateFileName);
                                    }
                                });
                            }
                        });                     
                        break;

                    case "TemplateManagerOpCmd":
                        ideaLogger.LogEventInformation(new NavigationClickEvent("Template Manager", "button"));
                        myService.OpenTemplateManager();
                        break;

                    case "ConDesignBrowser":
                        {
                            ideaLogger.LogEventInformation(new NavigationClickEvent("Propose", "button"));
                            // Gets the connection typology and opens the design browser from the
                            // callback. Telemetry is reported right away, without waiting for the
                            // callback.
                            myService.GetConTypology(null, topologyClass =>
                            {
                                ShowConDesignBrowserDialog(topologyClass);
                            });
                            ReportEditTotelemetry();
                        }
                        break;

                    case "PublishConDesign":
                        ideaLogger.LogEventInformation(new NavigationClickEvent("Publish Con Design", "button"));
                        PublishConDesign();
                        break;

                    case "ManageConDesign":
                        ideaLogger.LogEventInformation(new NavigationClickEvent("Manage Con Design", "button"));
                        myService.GetConTypology(null, topologyClass => { ManageConDesign(topologyClass); });
                        break;

                    case "ClassifyConnection":
                        ideaLogger.LogEventInformation(new NavigationClickEvent("Classify Connection", "button"));
                        Classifyconnection();
                        break;

                    case "PlateEditor":
                        ideaLogger.LogEventInformation(new NavigationClickEvent("Plate Editor", "button"));
                        // CanAction enables this only when the selected operation is a
                        // plate-editor operation, so ActualItem is not null here when the button
                        // is used.
                        StartPlateEditor(OpCommands.ActualItem);
                        break;
                    case "ExportToIOM":
                        ideaLogger.LogEventInformation(new NavigationClickEvent("Export To IOM", "button"));
                        // Same pattern as the template export: an empty or null result saves
                        // nothing, and the save dialog is posted to the UI dispatcher and writes
                        // UTF-16 JSON.
                        myService.ExportToIOM("json", iomString =>
                        {
                            if (string.IsNullOrEmpty(iomString))
                                return;
                            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)(() =>
                            {
                                SaveFileDialog dlg = new SaveFileDialog();
                                dlg.Filter = "JSON|*.json|All Files|*.*";

                                if (dlg.ShowDialog() == true)
                                {

                                    using (var fs = new FileStream(dlg.FileName, FileMode.Create, FileAccess.Write))
                                    using (var writer = new StreamWriter(fs, Encoding.Unicode))
                                    {
                                        writer.Write(iomString);
                                        writer.Flush();
                                    }

                                }
                            }));
                        });
                        break;
                    case "ExportToIOMModel":
                        ideaLogger.LogEventInformation(new NavigationClickEvent("Export To IOM Model", "button"));
                        // XML counterpart of the export above, with its own file filter.
                        myService.ExportToIOMModel("xml", iomString =>
                        {
                            if (string.IsNullOrEmpty(iomString))
                                return;
                            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)(() =>
                            {
                                SaveFileDialog dlg = new SaveFileDialog();
                                dlg.Filter = "XML|*.xml|All Files|*.*";

                                if (dlg.ShowDialog() == true)
                                {

                                    using (var fs = new FileStream(dlg.FileName, FileMode.Create, FileAccess.Write))
                                    using (var writer = new StreamWriter(fs, Encoding.Unicode))
                                    {
                                        writer.Write(iomString);
                                        writer.Flush();
                                    }

                                }
                            }));
                        });
                        break;
                    // Accepted here but does nothing in this method.
                    case "ApplySimpleTemplate":
                        break;
                    default:
                        // Action strings that are neither in the switch nor in the map go to the
                        // base class. Mapped ones not listed above, such as "*Rib" or "*Opening",
                        // add their operation directly without the bolt assembly check.
                        if (string.IsNullOrEmpty(commandId))
                        {
                            base.OnAction(arg);
                            break;
                        }
                        ideaLogger.LogEventInformation(new NavigationClickEvent($"Add operation {arg.TrimStart('*')}", "button"));
                        myOwner.Wrapper.AddOpCommand(null, commandId);
                        InitializeCommand();
                        break;
                }
            }
            catch (Exception ex)
            {
                // The message box shows only the exception text; the full exception goes to the
                // log together with the action name.
                ideaLogger.LogError($"Action '{arg}' failed", ex);
                MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }



        /// <summary>
        /// The dialog returns a bare operation name, which is given a '*' prefix so it matches the
        /// keys of CommandNameVsId, and then dispatched through OnAction. Telemetry is reported
        /// after each choice.
        /// </summary>
        internal void AddOpCmd()
        {
            OpCmdSelectDialog dia = new OpCmdSelectDialog(par =>
            {
                OnAction("*" + par);
                ReportEditTotelemetry();
            });
            dia.DataContext = this;
            dia.ShowDialog();
        }

        /// <summary>
        /// A null argument makes the wrapper create a new zone rather than copy an existing one.
        /// </summary>
        internal void AddDissipativeItem()
        {
            myOwner.Wrapper.AddDissipativeItem(null);
        }

        /// <summary>
        /// item must not be null, because its Wrapper is read at once. DetailedView is re-raised so
        /// the picture follows the new selection.
        /// </summary>
        internal void DeleteOpCmd(OpCommandVM item)
        {
            myOwner.Wrapper.DeleteOpCommand(item.Wrapper);
            ReportEditTotelemetry();
            OnPropertyChanged("DetailedView");
        }

        internal void DeleteDissipativeItem(DissipativeItemVM item)
        {
            myOwner.Wrapper.DeleteDissipativeItem(item.Wrapper);
            OnPropertyChanged("DetailedView");
        }

        /// <summary>
        /// Removes every operation through the owner's wrapper; CanAction enables it only when the
        /// list is not empty.
        /// </summary>
        internal void ClearOpCommands()
        {
            myOwner.Wrapper.CleanOpCommands();
        }

        /// <summary>
        /// Checks the operation's enabled state first and returns false before the switch if it is
        /// off. The operation cases are matched by their bare names, without the '*' prefix that
        /// OnAction uses, and adding any of them needs at least one beam.
        /// </summary>
        protected override bool CanAction(string arg)
        {
            if (!IsOperationEnabled(arg))
            {
                return false;
            }

            switch (arg)
            {
                case "CutBeamBeam":
                case "GussetPlate":
                case "Plate2Plate":
                case "TonguePlate":
                case "AddedMember":
                case "GeneralWeld":
                case "LineSupport":
                case "CutBeam":
                case "Widener":
                case "Gusset3":
                case "Opening":
                case "CutPlate":
                case "EndPlate":
                case "FinPlate":
                case "BasePlate":
                case "Stiffener":
                case "FinPlate2":
                case "WorkPlane":
                case "Rib":
                case "Gusset":
                case "Splice":
                case "EndPlateOnFlanges":
                case "TimberGussetPlate":
                case "TonguePlate2":
                case "GeneralPlate":
                case "Stub":
                case "ConnectorGrid":
                case "Cleat":
                case "Solid":
                case "TimberConnectingPlate":

                    // An operation cannot be placed without members, so all of these stay disabled
                    // until the connection has a beam.
                    return myOwner.Wrapper.Beams.Count > 0;
                case "AddBeam":
                case "AddLoad":
                    return myOwner.CanActionInternal(arg);
                case "DeleteOpCmd":
                case "CopyOpCmd":
                    return OpCommands.ActualItem != null;
                case "CleanOpCmd":
                    return !OpCommands.IsEmpty;
                case "ExportToIOM":
                case "NewOpCmd":
                case "AddDissipativeItem":
                case "ExportToIOMModel":
                    return true;
                case "ExportTemplateOpCmd":
                case "SaveAsTemplateOpCmd":
                    return myOwner.Wrapper.OpCommands.Count > 0;
                case "TemplateManagerOpCmd":
                    return true;
                case "ApplyTemplateOpCmd":
                    // A template can be applied only to a connection that has beams and no
                    // operations yet.
                    return myOwner.Wrapper.Beams.Count > 0 && OpCommands.IsEmpty;
                case "ApplyTemplateFromFile":
                case "ApplySimpleTemplate":
                    return true;
                case "ConDesignBrowser":
                case "PublishConDesign":
                case "ManageConDesign":
                    // The flag is set while a browser or manager dialog opened by
                    // ShowConDesignBrowserDialog or ManageConDesign is open, so the three design
                    // actions cannot open a second dialog.
                    return !proposeDialogIsShown;
                case "PlateEditor":
                    return OpCommands.ActualItem != null && OpCommands.ActualItem.Wrapper.IsPlateEditor;
                case "ClassifyConnection":
                    return true;
                default:
                    // A null argument disables the control, but any other unknown string throws
                    // NotImplementedException.
                    if (arg == null)
                    {
                        return false;
                    }
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Indicates if specified operation is enabled.
        /// </summary>
        /// <param name="command">Command associated with a control/operation</param>
        /// <returns>Flag indicating that the operation is enabled</returns>
        private static bool IsOperationEnabled(string command)
        {
            // Only the two timber operations are gated: they are enabled when the lookup with key
            // 1029 succeeds and its value, cast to uint, is greater than zero. All other commands
            // pass this check.
            if (command == "TimberGussetPlate" || command == "TimberConnectingPlate")
            {
                return CI.Common.DE.Instance.Data.TryGetValue(1029, out var val) && (uint)val > 0;
            }
            
            return true;
        }

     

        /// <summary>
        /// Calls back with true when a bolt assembly exists or has just been added, and with false
        /// otherwise. With existing assemblies the callback runs synchronously; otherwise it runs
        /// after the fastener dialog and the service request.
        /// </summary>
        private void CanBoltAssembly(Action<bool> callback)
        {
            if (myOwner.Wrapper.BoltAssembly.Count == 0)
            {
                //ask user
                MprlNavigator.FastenerTypeDialog(FastenerType.Bolt, myOwner.Data.HeaderData.DesignCode, id =>
                {
                    // A null id from the dialog is replaced by a preset bolt for the EU, US and CN
                    // design codes. Any other code leaves id null, and the callback then gets
                    // false.
                    if (id == null) 
                    {
                        //preselect first default item
                        switch (myOwner.Data.HeaderData.DesignCode)
                        {
                            case CodeType.EU:
                                id = new FastenerMprlData
                                {
                                    Type = FastenerType.Bolt,
                                    Name = "M16 4.8",
                                    TableId = Guid.Parse("CDCDFDE4-9608-45d9-9CFF-176112FC4589"),
                                    CountryCode = CodeType.EU
                                };
                                break;
                            case CodeType.US:
                                id = new FastenerMprlData
                                {
                                    Type = FastenerType.Bolt,
                                    Name = "1/2 A325",
                                    TableId = Guid.Parse("132436C2-85C7-4c57-AADB-728093809DD0"),
                                    CountryCode = CodeType.US
                                };
                                break;
                            case CodeType.CN:
                                id = new FastenerMprlData
                                {
                                    Type = FastenerType.Bolt,
                                    Name = "3/4 A325",
                                    TableId = Guid.Parse("DF3F89A4-6D8D-4FF8-9ADF-143910178211"),
                                    CountryCode = CodeType.CN
                                };
                                break;
                        }
                    }
                    if (id == null)
                    {
                        callback(false);
                        return;
                    }

                    // The service fills the bolt data for the chosen fastener. The wrapper is
                    // initialized and added to the owner's wrapper before the callback reports
                    // true; null data reports false and adds nothing.
                    myService.GetBoltAssemblyData(id, dt =>
                    {
                        if (dt != null)
                        {
                            BoltAssemblyDataWr wrapper = new BoltAssemblyDataWr(container: null);
                            wrapper.Initialize(dt);

                            new BoltAssemblyDataVM(Container).Initialize(wrapper);
                            Owner.Wrapper.AddBoltAssembly(wrapper);

                            callback(true);
                        }
                        else
                        {
                            callback(false);
                        }
                    });
                });
            }
            else
            {
                callback(true);
            }
        }

        /// <summary>
        /// Pre-design categories depend on the command type of the selected operation; with no
        /// selection the menu becomes an empty list instead of null.
        /// </summary>
        private void UpdatePreDesignMenu()
        {
            OpCommandData opCmd = OpCommands.ActualItem?.IDiWrapper?.Value as OpCommandData;
            if (opCmd != null)
            {
                PreDesignCategories = _preDesignCommandProvider.GetCategories(opCmd.CommandId);
            }
            else
            {
                PreDesignCategories = new List<Category>();
            }
        }

        /// <summary>
        /// Backing list of the missing-weld dialog; CheckWelds replaces it on each run, and the
        /// checkbox handlers change the PlateSelected flag of its items.
        /// </summary>
        public List<CMEntityInfos_CBox> ListOfPlates { get; set; }

        /// <summary>
        /// Wraps each label and entity pair into a checkbox item that starts unselected, keeping
        /// the input order.
        /// </summary>
        public List<CMEntityInfos_CBox> CreateListOfPlates(List<(string, CMEntityInfos)> plateNames)
        {
            List<CMEntityInfos_CBox> list = new List<CMEntityInfos_CBox>();
            foreach ((string plateName, CMEntityInfos cmInfos) in plateNames)
            {
                list.Add(
                    new CMEntityInfos_CBox
                    {
                        PlateName = plateName,
                        PlateSelected = false,
                        CMEntityInfos = cmInfos,
                    });
            }
            return list;
        }

        /// <summary>
        /// Gathers connected plate pairs without welds, builds one readable label per pair and
        /// shows them in a non-modal dialog. Welds are created only for the entries the user ticks.
        /// </summary>
        internal void CheckWelds()
        {
            List<(string, CMEntityInfos)> pltNames = new List<(string, CMEntityInfos)>();
            Container.Resolve<IConnectionEditorDAL>().GetConnectionEditorItem(connEditorItem =>
                {
                    if (connEditorItem != null)
                    {
                        var operationsToWeld = connEditorItem.GetConnectedPlatesWithMissingWelds();

                        foreach (var cp in operationsToWeld)
                        {
                            string result = string.Empty;
                            // For hollow sections the beam name is cut at the first '-'; for
                            // example "B1-web" becomes "B1". A name that starts with '-' gives an
                            // empty string and the full name is used instead.
                            if (cp.Item7)
                            {
                                string beam = string.Concat(cp.Item1.Name.TakeWhile(c => c != '-'));
                                beam = string.IsNullOrEmpty(beam) ? cp.Item1.Name : beam;
                                result = Resource.HollowSectionLabel + " " + beam + " <=> " + cp.Item2.Name;
                            }
                            else
                            {
                                // The indices are added only when greater than zero. With edge 3
                                // and surface 0 the label reads "P1 edge index: 3 <=> P2".
                                var cpvar1 = cp.Item3 > 0 ? $" edge index: {cp.Item3}" : null;
                                var cpvar2 = cp.Item4 > 0 ? $" surface index: {cp.Item4}" : null;
                                var str1 = cp.Item1.Name + cpvar1;
                                var str2 = cp.Item2.Name + cpvar2;
                                result = str1 + " <=> " + str2;
                            }

                            // Item1 and Item2 are the two entities, Item3 and Item4 the edge and
                            // surface indices, Item5 the weld size, Item6 the weld type code and
                            // Item7 the hollow-section flag.
                            CMEntityInfos cmInfos = new CMEntityInfos() { CMinfo1 = cp.Item1, CMinfo2 = cp.Item2, EdgeIndex = cp.Item3, SurfaceIndex = cp.Item4, WeldSize = cp.Item5, WeldTypeCode = (int)cp.Item6, IsHollSection = cp.Item7 };

                            (string, CMEntityInfos) newResult = (result, cmInfos);
                            pltNames.Add(newResult);
                        }
                    }
                });
            // The list is built from pltNames after the DAL call; when it is empty the dialog
            // shows the "no missing weld" text.
            ListOfPlates = CreateListOfPlates(pltNames);
            var control = new CheckWeldsWarningControl { DataContext = this };
            if (ListOfPlates.Count == 0)
            {
                control.infoText.Text = Resource.NoMissWeldFound;
            }
            var dlgWnd = new CheckWeldsWindow { Owner = MessageDialog.DefaultOwner as Window, Title = Resource.CheckMissWelds };
            dlgWnd.MyContent.Content = control;
            dlgWnd.Content = control;

            // Only the ticked entries are passed on, and the dialog closes before the welds are
            // created.
            control.WeldSelectedPlates += (s, e) =>
            {
                var platesToWeld = ListOfPlates.Where(item => item.PlateSelected);
                dlgWnd.Close();
                CreateMissingWelds(platesToWeld);
            };

            control.Cancel_Clicked += (s, e) =>
            {
                dlgWnd.Close();
            };
            control.CheckBoxOperation_UnChecked_Clicked += (sender, e) =>
            {
                CheckBox chkBox = (CheckBox)sender;
                // Checkboxes are matched to items by label text, so when two labels are equal Find
                // always changes the first one.
                CMEntityInfos_CBox cmInfoBox = ListOfPlates.Find(item => item.PlateName == (chkBox?.Content as string));
                if (cmInfoBox != null)
                {
                    cmInfoBox.PlateSelected = false;
                }
            };
            control.CheckBoxOperation_Checked_Clicked += (sender, e) =>
            {
                var chkBox = (CheckBox)sender;
                var cmInfoBox = ListOfPlates.Find(item => item.PlateName == (chkBox?.Content as string));
                if (cmInfoBox != null)
                {
                    cmInfoBox.PlateSelected = true;
                }
            };
            control.SelectAll_Clicked += (s, e) =>
            {
                foreach (var item in ListOfPlates)
                {
                    item.PlateSelected = true;
                }
            };
            control.UnselectAll_Clicked += (s, e) =>
            {
                foreach (var item in ListOfPlates)
                {
                    item.PlateSelected = false;
                }
            };
            // Show rather than ShowDialog, so the method returns while the dialog stays open.
            dlgWnd.Show();
        }

        /// <summary>
        /// Creates one General Weld operation per selected plate pair. New ids start at the highest
        /// existing operation id plus 1; for example with ids 1, 2 and 5 they become 6, 7 and so
        /// on. When the list is empty or holds a null item, numbering starts at 1.
        /// </summary>
        internal void CreateMissingWelds(IEnumerable<CMEntityInfos_CBox> stringBoolTupleClasses)
        {
            //1. Get all operations in OPs in scrape to Not conflict with their Ids

            int lastOperationId;
            var OPlist = OpCommands;
            if (OPlist?.List?.Any() == true && OPlist.List.All(item => item != null))
            {
                lastOperationId = OPlist.List.Max(item => item.Id) + 1;
            }
            else 
            {
                lastOperationId = 1;
            }

            Container.Resolve<IConnectionEditorDAL>().GetConnectionEditorItem(connEditorItem =>
            {
                if (connEditorItem != null)
                {
                    Guid cmdGuid = ConnectionCmdTypes.GeneralWeldCommandGuid;
                    // This string is the same value as the "*GeneralWeld" entry in
                    // CommandNameVsId, so the added operations have the same type as ones added
                    // from the ribbon.
                    string cmdId = "48eaad94-b6f8-4102-a466-3c32db68b329";

                    foreach (var cmInfoBox in stringBoolTupleClasses)
                    {
                        //create new GW operation
                        GeneralWeldData data = new GeneralWeldData();

                        // Each weld starts as a one-sided fillet placed edge to surface; the type
                        // code checks below may change this.
                        WeldData weld = new WeldData() { Size = cmInfoBox.CMEntityInfos.WeldSize, WeldType = WeldTypeCode.FilletOneSide };

                        data.WeldPlacement = GeneralWeldPlacement.EdgeToSurface;
                        data.Weld = weld;
                        // Entities with a parent member are addressed through that member. For a
                        // hollow section only the member path is set, for example
                        // "BeamByOperationId(3)"; otherwise both paths use
                        // "BeamByOperationId(3).GetPlate(7)" for parent 3 and plate id 7.
                        if (cmInfoBox.CMEntityInfos.CMinfo1.ParentEntityID > 0)
                        {
                            if (cmInfoBox.CMEntityInfos.IsHollSection)
                            {
                                var strValue = $"BeamByOperationId({cmInfoBox.CMEntityInfos.CMinfo1.ParentEntityID})";
                                data.WeldedMemberEdgePath = strValue;
                                data.WeldedPlateEdgePath = string.Empty;
                            }
                            else
                            {
                                var strValue = $"BeamByOperationId({cmInfoBox.CMEntityInfos.CMinfo1.ParentEntityID}).GetPlate({cmInfoBox.CMEntityInfos.CMinfo1.Id})";
                                data.WeldedMemberEdgePath = strValue;
                                data.WeldedPlateEdgePath = strValue;
                            }
                        }
                        else
                        {
                            // Entities without a parent member are addressed as parts, using the
                            // identifier ConnectionModelTools builds from the operation id and sub
                            // id; only the plate path is set.
                            int operationID = (int)SyneLin.Connections.Model.ConnectionModelTools.GetIdentifier((uint)cmInfoBox.CMEntityInfos.CMinfo1.OperationID, (uint)cmInfoBox.CMEntityInfos.CMinfo1.OperationSubID);
                            var strValue = $"PartByOperationId({operationID})";
                            data.WeldedMemberEdgePath = string.Empty;
                            data.WeldedPlateEdgePath = strValue;
                        }

                        // The surface side uses the same addressing as the edge side, without the
                        // separate hollow-section case.
                        if (cmInfoBox.CMEntityInfos.CMinfo2.ParentEntityID > 0)
                        {
                            var strValue = $"BeamByOperationId({cmInfoBox.CMEntityInfos.CMinfo2.ParentEntityID}).GetPlate({cmInfoBox.CMEntityInfos.CMinfo2.Id})";
                            data.WeldedMemberSurfacePath = strValue;
                            data.WeldedPlateSurfacePath = strValue;
                        }
                        else
                        {
                            int operationID = (int)SyneLin.Connections.Model.ConnectionModelTools.GetIdentifier((uint)cmInfoBox.CMEntityInfos.CMinfo2.OperationID, (uint)cmInfoBox.CMEntityInfos.CMinfo2.OperationSubID);
                            var strValue = $"PartByOperationId({operationID})";
                            data.WeldedMemberSurfacePath = string.Empty;
                            data.WeldedPlateSurfacePath = strValue;
                        }

                       
                        // A butt weld becomes edge-to-edge and uses both indices; any other type
                        // keeps edge-to-surface and uses only the edge index.
                        if (cmInfoBox.CMEntityInfos.WeldTypeCode == (int)WeldTypeCode.Butt)
                        {
                            data.WeldedEdgeInx = cmInfoBox.CMEntityInfos.EdgeIndex;
                            data.SurfaceEdgeInx = cmInfoBox.CMEntityInfos.SurfaceIndex;
                            data.WeldPlacement = GeneralWeldPlacement.EdgeToEdge;
                            data.Weld.WeldType = WeldTypeCode.Butt;
                        }
                        else
                        {
                            data.WeldedEdgeInx = cmInfoBox.CMEntityInfos.EdgeIndex;
                        }


                        // A corner weld changes only the weld type and keeps the edge-to-surface
                        // placement set above.
                        if (cmInfoBox.CMEntityInfos.WeldTypeCode == (int)WeldTypeCode.Corner)
                        {
                            data.Weld.WeldType = WeldTypeCode.Corner;
                        }

                        // The library item for the general weld type turns the weld definition
                        // into the operation's stored data, using the editor item as context.
                        ILibCmdItem cmdLibItem = connEditorItem.Owner.LibCmdFactory.CreateType(cmdGuid);

                        LibItemData litem = cmdLibItem.FromCM(data, connEditorItem as IConnectionEditorContext);

                        OpCommandData opCmd = new OpCommandData { CommandId = ConnectionCmdTypes.GeneralWeldCommandGuid, Id = lastOperationId, Data = litem, Name = Resource.Missing + " "  };

                        // The id is written into the library data as well, so the stored data
                        // agrees with the operation record.
                        cmdLibItem.SetOperationID(opCmd.Id, opCmd.Data);

                        myOwner.Wrapper.AddMissingWeldCommand(opCmd, cmdId);

                        // The next weld gets the following id, so welds made in one run never
                        // share an id.
                        lastOperationId++;
                    }
                }
            });

        }

        /// <summary>
        /// Runs classification on the editor item's own script context; nothing happens when the
        /// DAL returns no item.
        /// </summary>
        public void Classifyconnection()
        {
            Container.Resolve<IConnectionEditorDAL>().GetConnectionEditorItem(item =>
            {
                if (item != null)
                {

                    var scriptContext = item.ScriptContext;
                    item.ClassifyConnection(scriptContext);
                }
            });

        }

        /// <summary>
        /// When obj is not an OpCommandVM, a null operation is passed to the service. The result is
        /// recorded as a PreDesign self-modification so it goes through the recorder.
        /// </summary>
        public void PreDesign(object obj, PreDesignType preDesignType, Category category = Category.Default)
        {
            OpCommandData opCmd = (obj as OpCommandVM)?.IDiWrapper?.Value as OpCommandData;

            myService.DoPreDesign(preDesignType, category, opCmd, newOpCommandData =>
            {
                myOwner.Recorder.SelfModification(TaskTable.TransactionID(TaskIdent.Operations, "PreDesign"), newOpCommandData);
            });
        }

        /// <summary>
        /// Issues one highest-priority pre-design request per operation, in list order and with the
        /// Default category.
        /// </summary>
        internal void PreDesignAll()
        {
            ObservableCollection<OpCommandVM> operations = this.OpCommands.List;

            for (int i = 0; i < operations.Count; i++)
            {
                OpCommandVM opCommandVM = operations[i];
                this.PreDesign(opCommandVM, PreDesignType.OneWithHighestPriority);
            }
        }

        /// <summary>
        /// Prepares the library item of a new operation: the stored data is converted to a
        /// connection model and the operation is initialized with the current pre-design settings.
        /// connEditorItem is read right after GetConnectionEditorItem returns, so the code depends
        /// on that callback having already run. Any exception thrown in these steps is caught and
        /// discarded.
        /// </summary>
        public void InitLibItem(OpCommandVM opCommandVM)
        {
            try
            {
                OpCommandData value = (opCommandVM.IDiWrapper.Value as OpCommandData);

                IPDSettings preDesignSettings = GetPreDesignSettings();

                IConnEditorItem connEditorItem = null;

                myService.GetConnectionEditorItem(item =>
                {
                    if (item != null)
                    {
                        connEditorItem = item;
                    }
                });

                IConnectionEditorContext connditorConex = connEditorItem as IConnectionEditorContext;

                var scriptContext = connEditorItem.ScriptContext;

                 LibItemData data = value.Data;

                ILibCmdItem libItem = connEditorItem.Owner.LibCmdFactory.CreateType(value.CommandId);

                ConnectionCmdData cm = libItem.ToCM(data, connditorConex);

                libItem.InitializeOperation(data, cm, connditorConex, preDesignSettings);
            }
            catch (Exception) { }
        }

        private IPDSettings GetPreDesignSettings()
        {           
            // The direct cast throws InvalidCastException if the pipe's service is not a
            // ConDataProviderService.
            ConDataProviderService serv = (ConDataProviderService)Container.Resolve<IWsPipe>().GetService();
            return serv.GetPreDesignSettings();
        }

        /// <summary>
        /// Applies a template through the recorder as an ApplyTemplate transaction. The callback
        /// result is cast to bool, and false shows the error message.
        /// </summary>
        private void DoApplyTemplate(string connectionTemplate, TemplateSetting setting = null)
        { 
            myOwner.Recorder.SelfModification(TaskTable.TransactionID(TaskIdent.Operations, "ApplyTemplate"),
                new ApplyTemplateArg() {
                    TemplateFilePath = connectionTemplate,
                    Setting = setting                    
                }, b=> {
                    if ((bool)b == false)
                    {
                        MessageDialog.Error(Resource.ErrMsg_CanNotApplyTemplate);
                    }
                });
        }

        /// <summary>
        /// Same as DoApplyTemplate, but also names the main member and a single attached member.
        /// </summary>
        private void DoApplySimpleTemplate(string connectionTemplate, TemplateSetting setting, int IdMainMember, int IdMember)
        {
            myOwner.Recorder.SelfModification(TaskTable.TransactionID(TaskIdent.Operations, "ApplySimpleTemplate"),
                    new ApplyTemplateArg()
                    {
                        TemplateFilePath = connectionTemplate,
                        Setting = setting,
                        MainMember = IdMainMember,
                        AttachedMembers = new List<int> { IdMember }
                    }, b =>
                    {
                        if ((bool)b == false)
                        {
                            MessageDialog.Error(Resource.ErrMsg_CanNotApplyTemplate);
                        }
                    });
        }

        /// <summary>
        /// Builds the arguments from the design item's manufacture template, its own typology and
        /// the typology of the current connection. On success an edit carrying the design item and
        /// design set ids is sent to telemetry.
        /// </summary>
        private void DoApplyConnectionDesign(IConDesignItem designItem, ConTypology typology, TemplateSetting setting)
        {
            // Build complete template path
            var tmpl = designItem.DesignData.Manufacture.GetTemplate();
            var tmplTypology = designItem.DesignData.Typology;

            // Build application args
            var applyArg = new ApplyConDesignItemArg {
                Template = tmpl,
                TemplateTypology = tmplTypology,
                Setting = setting,
                ConnectionTypology = typology
            };

            myOwner.Recorder
                .SelfModification(TaskTable.TransactionID(TaskIdent.Operations, "ApplyConnectionDesign"), applyArg, b =>
                {
                    if ((bool)b == false)
                    {
                        MessageDialog.Error(Resource.ErrMsg_CanNotApplySelectedDesignItem);                       
                    }
                    else
                    {
                        // Report edit to telemetry
                        ((WsService)Container.Resolve<IWsPipe>().GetService()).GetContainer().Resolve<PrideZa.Diagnostics.IProjItemTelemetryReporter>().Edit(myOwner.Data.HeaderData.ConnectionID.ToString(),
                            $"Design Item:{designItem.ConDesignItemId}, design set:{designItem.ConDesignSetId}");
                    }
                });
        }

        /// <summary>
        /// The flag is set before the browser opens and cleared by OnProposeDialogClosed, which
        /// keeps the design actions disabled while the browser is open. A design chosen in the
        /// browser is applied through ApplyConDesign.
        /// </summary>
        public void ShowConDesignBrowserDialog(ConTypology topologyClass)
        {
            CheckSetupData checkSetupData = null;
            var checkTask = myOwner.ChildTasks[TaskIdent.Check] as TaskCheckVM;

            if (checkTask != null)
                checkSetupData = checkTask.Setup.GetValue();

            var repo = Container.Resolve<IConDesignRepository>();
            var proposer = Container.Resolve<ConDesignProposer>();
            var eventAggregator = Container.Resolve<IEventAggregator>();
                      
            SelectConTypologyIn3D conSelection = new SelectConTypologyIn3D(Container.Resolve<ISelectionController>(), myService, myOwner.SetupWrapper.GetValue(), checkSetupData);

            proposeDialogIsShown = true;
            ConDesignBrowserActions.ShowConDesignBrowser(proposer, repo, topologyClass, myOwner.Data.HeaderData.DesignCode.ToString(), conSelection,
                MessageDialog.DefaultOwner, ApplyConDesign, OnProposeDialogClosed, eventAggregator);
        }

        /// <summary>
        /// The actions gated by the flag are re-queried so their buttons become usable again.
        /// </summary>
        private void OnProposeDialogClosed()
        {
            proposeDialogIsShown = false;
            ActionCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Asks the service for the design's operation identifiers and, when any of them has
        /// settings, shows the settings window before applying. onDone runs after the design is
        /// applied or the window is cancelled. OnSceneRegenerate is called after the request,
        /// whether or not a design was given.
        /// </summary>
        public void ApplyConDesign(IConDesignItem selectedDesign, ConTypology typology, string selectedSolutionName, Action onDone)
        {
           
            //create applyDesign command
            if (selectedDesign != null)
            {
              
                myService.GetOpIdentsFromConDesignItem(selectedDesign, typology, identLst =>
                {
                    ideaLogger.LogEventInformation(new DesignSolutionAppliedEvent(selectedDesign.ConDesignItemId.ToString(), selectedDesign.ConDesignSetId.ToString(), selectedSolutionName));
                    if (identLst != null && identLst.Any() && TemplateSettingVM.IsAnySetting(identLst))
                    {
                        SimpleWindow dia = new SimpleWindow
                        {
                            Height = 400,
                            Width = 500,
                            Header = Resource.Setting
                        };
                        TemplateSettingVM vM = new TemplateSettingVM(Owner.Wrapper, myOwner.Container, identLst);

                        dia.Content = new TemplateSettingControl { DataContext = vM };
                        dia.Owner = MessageDialog.DefaultOwner;
                        dia.ShowDialog(SimpleWindowButton.Ok_Cancel);
                   
                        // GetValueOrDefault treats a window closed without a result the same as
                        // Cancel.
                        if (dia.DialogResult.GetValueOrDefault())
                        {
                            vM.Commit();
                            var setting = vM.CreateTemplateSetting();
                            DoApplyConnectionDesign(selectedDesign, typology, setting);
                        }
                    }
                    else
                    {
                        DoApplyConnectionDesign(selectedDesign, typology, null);
                    }

                    // Close dialogs
                    onDone?.Invoke();
                });
           
            }

            OnSceneRegenerate();
        }

        /// <summary>
        /// Opens the design manager the same way as the browser, with extra cloud and synchronizer
        /// services and no apply callback.
        /// </summary>
        private void ManageConDesign(ConTypology topologyClass)
        {
            CheckSetupData checkSetupData = null;
            var checkTask = myOwner.ChildTasks[TaskIdent.Check] as TaskCheckVM;

            if (checkTask != null)
                checkSetupData = checkTask.Setup.GetValue();

            var repo = Container.Resolve<IConDesignRepository>();
            var proposer = Container.Resolve<ConDesignProposer>();
            var cloudClient = Container.Resolve<IConnectionBrowserCloudClient>();
            var eventAggregator = Container.Resolve<IEventAggregator>();
            var connSel = Container.Resolve<ISelectionController>();
            var desSynchro = Container.Resolve<IDesignSetSynchronizer>();

            SelectConTypologyIn3D conSelection = new SelectConTypologyIn3D(connSel, myService, myOwner.SetupWrapper.GetValue(), checkSetupData);

            proposeDialogIsShown = true;
            ConDesignBrowserActions.ShowConDesignManagerDialog(cloudClient, desSynchro, proposer, repo, topologyClass, myOwner.Data.HeaderData.DesignCode.ToString(), conSelection, 
                MessageDialog.DefaultOwner, OnProposeDialogClosed, eventAggregator);
        }

        /// <summary>
        /// Reports an edit of the current connection, by its id, to the telemetry reporter from the
        /// service container.
        /// </summary>
        private void ReportEditTotelemetry()
        {
            ((WsService)Container.Resolve<IWsPipe>().GetService()).GetContainer().Resolve<IProjItemTelemetryReporter>()
                .Edit(myOwner.Data.HeaderData.ConnectionID.ToString());
        }

        /// <summary>
        /// Needs at least one active operation; otherwise an error is shown and nothing is
        /// published. The connection is converted to a design item, which also fills the template
        /// picture through the ref tuple, and the publisher dialog is posted to the UI dispatcher.
        /// A null typology ends the flow silently.
        /// </summary>
        private void PublishConDesign()
        {
            if (!this.OpCommands.List.Any(op => op.IsActive))
            {
                MessageDialog.Error(Resource.EmptyConnection);
                return;
            }

            myService.GetConTypology(null, typology =>
            {
                if (typology != null)
                {
                    var connDataProv = (ConDataProviderService)myOwner.Container.Resolve<IWsPipe>().GetService();
                    var tmplPict = new ValueTuple<string, byte[]>();
                    // ConvertToCdi fills tmplPict through ref; its byte array (Item2) is passed to
                    // the dialog as the picture.
                    var cdi = connDataProv.ConvertToCdi(myOwner.Data.HeaderData.ConnectionID, myOwner.Eyeshot.Viewport, ref tmplPict);
                    cdi.Name = myOwner.Data.HeaderData.Name;

                    var repo = Container.Resolve<IConDesignRepository>();
                    var publisher = Container.Resolve<Publisher>();

                    // Show the publish dialog
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)(() =>
                    {
                        ConDesignItem item = cdi as ConDesignItem;
                        ConDesignBrowserActions
                            .ShowPublisherDialog(MessageDialog.DefaultOwner, item, tmplPict.Item2, repo, publisher);
                    }));

                }
            });
        }

        /// <summary>
        /// Shows developer-only elements only in developer user mode; everyone else gets Collapsed.
        /// </summary>
        public Visibility DeveModeDependentVisibility
        {
            get
            {
                if (SharedAppData.IsAppUserMode(AppUserModeType.Developer))
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
        }
        #endregion

        /// <summary>
        /// Undoes the constructor's subscription to the owner event.
        /// </summary>
        protected override void OnDispose()
        {
            myOwner.CheckResultsChanged -= OnCheckResultsChanged;
        }

        private System.Collections.Generic.IList<DataWrapper<PlateEditorData>> _plateEditorItems;
        private System.Collections.Generic.IList<SyneLin.Connections.PDesign.Category> _preDesignItems;
        /// <summary>
        /// True while a design browser or manager dialog is open; read by CanAction and cleared in
        /// OnProposeDialogClosed.
        /// </summary>
        private bool proposeDialogIsShown;
        private readonly IPreDesignCategoryProvider _preDesignCommandProvider;
        /// <summary>
        /// The part type and data record picked in the plate-editor menu; StartPlateEditor and
        /// ShowPlateEditor read it to decide what to edit and which part type to pass on.
        /// </summary>
        private System.Tuple<SyneLin.Connections.Data.PlateEditor.PartType, SyneLin.WsLib.DataRec> selPlateEditorData;

        public System.Tuple<SyneLin.Connections.Data.PlateEditor.PartType, SyneLin.WsLib.DataRec> SelectedPlateEditorData
        {
            get => selPlateEditorData;
            set
            {
                selPlateEditorData = value;
                OnPropertyChanged(nameof(SelectedPlateEditorData));
            }
        }


        /// <summary>
        /// With no selected operation or no data, this returns early and leaves the previous
        /// PlateEditorItems as they were.
        /// </summary>
        private void PreparePlateEditorDataCollection()
        {
           if(OpCommands.ActualItem == null || OpCommands.ActualItem.Wrapper.Data == null)
           {
                return;
           } 

            // Each data record of type "PlateEditorData" becomes one menu entry.
            var plateData = OpCommands.ActualItem.Wrapper.Data.Data.Values.Where(x => x.Type == "PlateEditorData").Select(x => new DataWrapper<PlateEditorData>(x)).ToList();
            // A plate-editor operation without such records still gets one null entry, so the menu
            // offers the editor and the command receives null.
            if(plateData.Count == 0 && OpCommands.ActualItem.Wrapper.IsPlateEditor)
            {
                plateData = new List<DataWrapper<PlateEditorData>> { null };
            }
            PlateEditorItems = plateData;
        }

        /// <summary>
        /// Chooses the shape data and the anchoring data to edit. With a plate-editor property, the
        /// shape comes from the menu selection and the anchors depend on the command type; without
        /// one, only the anchoring property is edited.
        /// </summary>
        public void StartPlateEditor(OpCommandVM cmd)
        {
            var data = cmd.Wrapper.PlateEditorProperty;

            DataRec anchorData = null;
            DataRec shapeData = null;

            if (data != null)
            {
                if (this.SelectedPlateEditorData != null)
                {
                    shapeData = this.SelectedPlateEditorData.Item2;
                    // A timber connecting plate stores several "AnchoringEditorData2" records: the
                    // first one is used for Beam 1 anchors and the last one for Beam 2. Other part
                    // types leave the anchors null.
                    if (OpCommands.ActualItem.Wrapper.CommandId == ConnectionCmdTypes.TimberConnectingPlateCommandGuid)
                    {
                        var cnd = cmd.Wrapper.Data.Data.Values.Where(i => i.Type == "AnchoringEditorData2");
                        if (SelectedPlateEditorData.Item1 == PartType.Anchors_LoadedPlate_Beam_1)
                        {
                            anchorData = cnd.FirstOrDefault();
                        }
                        else if (SelectedPlateEditorData.Item1 == PartType.Anchors_LoadedPlate_Beam_2)
                        {
                            anchorData = cnd.LastOrDefault();
                        }
                    }
                    else
                    {
                        anchorData = cmd.Wrapper.AnchoringEditorProperty;
                    }
                }
            }
            else
            {
                anchorData = cmd.Wrapper.AnchoringEditorProperty;
            }            
                        
            // With nothing to edit the method returns without opening the editor or showing a
            // message.
            if (shapeData == null && anchorData == null)
            {
                return;
            }
                       
            DataWrapper<PlateEditorData> sw = shapeData != null ? new DataWrapper<PlateEditorData>(shapeData) : null;
            DataWrapper<AnchoringEditorData2> aw = anchorData != null ? new DataWrapper<AnchoringEditorData2>(anchorData) : null;
            var ed = new PlateEditorEditableData();
            if (shapeData != null)
            {
                ed.MyFlags |= PlateEditorEditableData.Flags.ShapeData;
                ed.ShapeData = sw.Value;
            }

            // Anchors are moved into the plate's local system before editing, using the selected
            // part type or Gusset by default. A failed transform leaves the anchoring data null,
            // but the editor still opens.
            if (anchorData != null)
            {
                PartType type = PartType.Gusset;
                if(SelectedPlateEditorData != null)
                {
                    type = SelectedPlateEditorData.Item1; 
                }
                ed.MyFlags |= PlateEditorEditableData.Flags.AnchoringData;
                ed.AnchoringData = aw.Value;
                Container.Resolve<IConnectionEditorDAL>().PlateEditorTransformAnchorsToPlateLCS(cmd.Id, type, aw.Value, transformedAnchors =>
                {
                    if (transformedAnchors != null)
                    {
                        ed.AnchoringData = transformedAnchors;
                    }
                    else
                    {
                        ed.AnchoringData = null;
                    }

                    ShowPlateEditor(cmd, ed, shapeData, anchorData, sw, aw);
                });
            }
            else
            {
                ShowPlateEditor(cmd, ed, shapeData, anchorData, sw, aw);
            }
        }

        private void ShowPlateEditor(OpCommandVM cmd, PlateEditorEditableData ed,
            DataRec shapeData, DataRec anchorData,
            DataWrapper<PlateEditorData> sw,
            DataWrapper<AnchoringEditorData2> aw)
        {
            // Gusset is the default part type when no menu entry was selected.
            PartType partType = PartType.Gusset;
            if (SelectedPlateEditorData != null)
            {
                partType = SelectedPlateEditorData.Item1;
            }

            Container.Resolve<IConnectionEditorDAL>().PlateEditorReadOnlyData(cmd.Id, partType, (src) =>
            {
                // No read-only data means no plate for this operation and part, so a warning is
                // shown and the editor is not opened.
                if (src == null)
                {
                    MessageDialog.Warning(Resource.ErrMsg_PltEditNoPlate);
                    return;
                }

                // Both callbacks passed to the editor write results back the same way and skip a
                // null result.
                PlateEditorPlugIn.GoDialog(Container, Resource.PlateEditor, ed, src, (ret) =>
                {
                    if (ret != null)
                    {                      
                        WriteResultOfPlateEditor(ret, cmd, shapeData, anchorData, sw, aw, partType);
                    }
                },
                (ret) => {
                    if (ret != null)
                    {
                        WriteResultOfPlateEditor(ret, cmd, shapeData, anchorData, sw, aw, partType);
                    }
                });
            });
        }

        /// <summary>
        /// Shape results are written through the shape wrapper into its record, and that record is
        /// set back on the command. Anchors are first moved back into the grid's local system.
        /// Commit runs exactly once on every path, inside the transform callback when anchors were
        /// edited.
        /// </summary>
        private void WriteResultOfPlateEditor(PlateEditorEditableData ret,
            OpCommandVM cmd, DataRec shapeData, DataRec anchorData,
            DataWrapper<PlateEditorData> sw, DataWrapper<AnchoringEditorData2> aw, PartType partType)
        {
            if (shapeData != null && ret.ShapeData != null)
            {
                sw.Value = ret.ShapeData;
                sw.UpdateData();

                cmd.Wrapper.PlateEditorProperty = shapeData;
            }

            if (anchorData != null && ret.AnchoringData != null)
            {
                Container.Resolve<IConnectionEditorDAL>().PlateEditorTransformAnchorsToGridLCS(cmd.Id, partType, ret.AnchoringData, transformedAnchors =>
                {
                    // A failed transform commits only the shape changes; the anchoring data stays
                    // as it was.
                    if (transformedAnchors != null)
                    {
                        aw.Value = transformedAnchors;
                        aw.UpdateData();

                        cmd.Wrapper.AnchoringEditorProperty = anchorData;
                        cmd.Wrapper.Commit();
                    }
                    else
                    {
                        cmd.Wrapper.Commit();
                    }
                });
            }
            else
            {
                cmd.Wrapper.Commit();
            }
        }
    }
}
