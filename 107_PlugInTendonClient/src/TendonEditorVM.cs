/*
 * Drives an editor view model that opens model data for one checked member through a steel-editor
 * data service, lists that member's design members and keeps the selected design member in step
 * with the setup wrapper. Opening asks the service whether the model is readable, loads its main
 * data into the editor wrapper and then builds the view state once, guarded by bInitialize;
 * closing, refreshing and copying tear that state down before rebuilding. The selected design
 * member is held in three places, the design-member list and the setup's ActualDesignMember and
 * CheckMember, and the handlers and setters below copy changes between them. Selection changes
 * from the shared selection manager close and reopen the data when it is open and the owner
 * reports unsaved wrapper changes; otherwise the new identifier is only stored for the next open.
 */
using SyneLin.Common;
using SyneLin.Common.PlugIn;
using SyneLin.PlugIn.Framework;
using SyneLin.WsBase;
using SyneLin.WsBase.Controls;
using PlugIn.TendonClient.Design.VM;
using PlugIn.TendonClient.Main.VM;
using PlugIn.TendonService;
using PlugIn.TendonService.Localization;
using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.Controls;
using PlugIn.TendonService.Main.DataContract;
using Unity;

namespace PlugIn.TendonClient
{
    /// <summary>
    /// Registers itself as the only child task view model, so it handles the MainStructure task
    /// directly.
    /// </summary>
    public class TendonEditorVM : VMControllerMulti<EditDataContract, MainSetupDataWr, TaskIdent>, ITendonEditorVM
    {
        /// <summary>
        /// Identifier of the model item being checked; replaced by the selection manager on first
        /// open and read back from the data contract after every successful open.
        /// </summary>
        private ModelItemIdentifier myCheckMember;
        private IItemSelectionsManager mySelectManager;
        private IDalSteelEditor myService;
        /// <summary>
        /// True between a successful open and the next close; decides whether OpenData asks the
        /// selection manager for the item or reuses myCheckMember.
        /// </summary>
        private bool myIsDataOpened;
        private DiViewModelList<Member1DVM> myMembers;
        private DiViewModelList<DesignMemberVM> myDesignMembers;
        /// <summary>
        /// Lazily built cache behind ItemsSourceDM; set to null whenever the view state is rebuilt
        /// or cleaned.
        /// </summary>
        private List<RecListData<DesignMemberVM>> myItemsSourceDM;
        private PlugInTendonCheck myPluginOwner;
        /// <summary>
        /// Makes InitializeDataContract and CleanDataContract run only once each per open/close
        /// cycle.
        /// </summary>
        private bool bInitialize;

        public TendonEditorVM(Unity.IUnityContainer container, IPlugIn owner)
            : base(container, owner)
        {
            mySelectManager = container.Resolve<IItemSelectionsManager>();
            // Unsubscribed again in OnDispose.
            mySelectManager.ActualItemChanged += mySelectManager_ActualItemChanged;
            myCheckMember = new ModelItemIdentifier() { Type = TendonService.TypeIdent.Member.ToString() };
            myIsDataOpened = false;
            // Registered so other components resolving ITendonEditorVM from the container receive
            // this instance.
            container.RegisterInstance<ITendonEditorVM>(this);
            // The list is keyed by the editor wrapper's child key for design members; its data is
            // loaded later in InitializeVM.
            myDesignMembers = new DiViewModelList<DesignMemberVM>(container, Wrapper.GetChildKey(TendonService.TypeIdent.DesignMember.ToString()), null);
            myDesignMembers.OnChangedActualItem += myDesignMembers_OnChangedActualItem;
            PrevDMCommand = new Prism.Commands.DelegateCommand(PrevDM);
            NextDMCommand = new Prism.Commands.DelegateCommand(NextDM);
            myPluginOwner = owner as PlugInTendonCheck;
        }

        public TendonEditorWr Wrapper => (TendonEditorWr)myDataWr;
        /// <summary>
        /// Same object as Wrapper, seen through its recorder interface; the copy commands use it to
        /// mark data as modified.
        /// </summary>
        public IWrDataRecorder Recorder => (IWrDataRecorder)myDataWr;

        public bool IsWSApplication { get; set; }

        ITendonEditorWr ITendonEditorVM.Wrapper => Wrapper;

        #region Member/DesignGroup
        public ModelItemIdentifier CheckMember
        {
            get { return myCheckMember; }
        }

        /// <summary>
        /// Publishes ExternModifyEvent with a null payload only when the change carries at least
        /// one record.
        /// </summary>
        protected override void OnDataChanged(DataChangedEventArg arg)
        {
            if (arg.Recs.Any())
                EventAggregator.GetEvent<ExternModifyEvent>().Publish(null);
        }

        private void myMembers_OnChangedActualItem(Member1DVM arg1, Member1DVM arg2)
        {
        }

        /// <summary>
        /// Runs when the selected design member changes. It moves the member-list subscription to
        /// the new design member's list, then writes the design member's MID into the setup as
        /// both ActualDesignMember and CheckMember.
        /// </summary>
        private void myDesignMembers_OnChangedActualItem(DesignMemberVM arg1, DesignMemberVM arg2)
        {
            if (myMembers != null)
                myMembers.OnChangedActualItem -= myMembers_OnChangedActualItem;

            // A null new design member leaves myMembers null, so the old list is unsubscribed and
            // nothing new is wired.
            myMembers = arg2?.Members;
            if (myMembers != null)
            {
                myMembers.OnChangedActualItem += myMembers_OnChangedActualItem;
                // Selects the first member, or ID 0 when the list is empty.
                if (myMembers.Items != null && myMembers.Items.Any())
                    myMembers.SetActualItem(myMembers.Items.First().MID);
                else
                    myMembers.SetActualItem(0);
                myMembers_OnChangedActualItem(null, myMembers.ActualItem);
            }

            // Both setup values follow the new design member; CheckMember changes reach
            // MainDrawingSetup_OnChanged, which redraws and updates the ribbon.
            if (arg2 != null)
            {
                ActualDesignMember = arg2.MID;
                mySetupWr.CheckMember = arg2.MID;
            }
            RaisePropertyChanged(nameof(SelectedItemDM));
        }
        #endregion
        #region Design Group
        /// <summary>
        /// Returns the ID of myCheckMember, not a value from the setup wrapper.
        /// </summary>
        public int ActualDesignGroup
        {
            get { return myCheckMember.ID; }
        }

        public Prism.Commands.DelegateCommand PrevDMCommand { get; private set; }
        public Prism.Commands.DelegateCommand NextDMCommand { get; private set; }

        /// <summary>
        /// Steps backwards through the design members with wrap-around: with three items and the
        /// actual item at index 0, the new index is 2; with no actual item the start index is 0, so
        /// it also wraps to the last item.
        /// </summary>
        private void PrevDM()
        {
            if (myDesignMembers.Items.Any())
            {
                int ind = 0;
                if (myDesignMembers.ActualItem != null)
                    ind = myDesignMembers.Items.IndexOf(myDesignMembers.ActualItem);

                if (ind == 0)
                    ind = myDesignMembers.Items.Count - 1;
                else
                    ind--;

                var dm = myDesignMembers.Items.ElementAt(ind);
                ActualDesignMember = dm.MID;
            }
        }
        private void NextDM()
        {
            if (myDesignMembers.Items.Any())
            {
                // Starting at the last index means a missing actual item wraps to index 0; an
                // actual item not found by IndexOf gives -1, which also steps to 0.
                int ind = myDesignMembers.Items.Count - 1;
                if (myDesignMembers.ActualItem != null)
                    ind = myDesignMembers.Items.IndexOf(myDesignMembers.ActualItem);

                if (ind == myDesignMembers.Items.Count - 1)
                    ind = 0;
                else
                    ind++;

                var dm = myDesignMembers.Items.ElementAt(ind);
                ActualDesignMember = dm.MID;
            }
        }
        /// <summary>
        /// Stored in the setup wrapper, so the value survives rebuilding the view state.
        /// </summary>
        public int ActualDesignMember
        {
            get => mySetupWr.ActualDesignMember;
            set
            {
                if (mySetupWr == null)
                    return;

                if (mySetupWr.ActualDesignMember == value)
                    return;

                // Only MIDs that exist in the current design-member list are accepted; any other
                // value is ignored silently, leaving the setup unchanged.
                if (myDesignMembers.Items.Any(obj => obj.MID == value))
                {
                    mySetupWr.ActualDesignMember = value;
                    if (myDesignMembers.ActualItemId != value)
                        myDesignMembers.SetActualItem(value);
                }
            }
        }

        public DiViewModelList<Member1DVM> Members => myMembers;
        public DiViewModelList<DesignMemberVM> DesignMembers => myDesignMembers;
        /// <summary>
        /// Built once from the items present at first read; later changes to the list appear only
        /// after InitializeVM or CleanVM clears the cache.
        /// </summary>
        public IEnumerable<RecListData<DesignMemberVM>> ItemsSourceDM
        {
            get
            {
                if (myItemsSourceDM == null)
                {
                    myItemsSourceDM = new List<RecListData<DesignMemberVM>>(myDesignMembers.Items.Count);
                    foreach (var d in myDesignMembers.Items)
                        myItemsSourceDM.Add(d.GetItem());
                }
                return myItemsSourceDM;
            }
        }
        /// <summary>
        /// The getter finds the entry whose Id has the list's actual MID, or null when none
        /// matches.
        /// </summary>
        public RecListData<DesignMemberVM> SelectedItemDM
        {
            get => ItemsSourceDM.FirstOrDefault(o => o.Id.MID == myDesignMembers.ActualItemId);
            set
            {
                // Setting null clears the list's actual item; otherwise the entry's Id, a
                // DesignMemberVM, becomes the actual item.
                if (value != null)
                    myDesignMembers.ActualItem = value.Id;
                else
                    myDesignMembers.ActualItem = null;
            }
        }
        public bool MoreThanOneDM => myDesignMembers.Items.Count() > 1;

        #endregion

        protected override void CreateChilds(Dictionary<TaskIdent, IVMControllerChild> childVM)
        {
            childVM.Add(TaskIdent.MainStructure, this);
        }
        /// <summary>
        /// The guard makes a second call a no-op until CleanDataContract has run, which is why
        /// UpdateDataContract cleans first.
        /// </summary>
        protected override void InitializeDataContract(bool bStart)
        {
            if (!bInitialize)
            {
                InitializeVM();
                base.InitializeDataContract(bStart);
                bInitialize = true;
            }
        }
        /// <summary>
        /// Reloads the design members and picks the actual one. With MIDs 3 and 7 and CheckMember
        /// 9, 9 is not found, so CheckMember is reset and set to 3 and the list selects 3. With an
        /// empty list the method returns before touching the setup or raising notifications.
        /// </summary>
        private void InitializeVM()
        {
            myItemsSourceDM = null;
            myDesignMembers.LoadData(null);
            if (myDesignMembers.Items.Count() == 0)
                return;

            if (mySetupWr.CheckMember == 0)
            {
                myDesignMembers.ActualItem = myDesignMembers.Items.FirstOrDefault();
            }
            else if (myDesignMembers.Items.Any(obj => obj.MID == mySetupWr.CheckMember))
            {
                myDesignMembers.SetActualItem(mySetupWr.CheckMember);
            }
            else
            {
                // Resets the stored value before replacing it with the first design member's MID,
                // or 0 when there is none.
                mySetupWr.ResetProperty(nameof(MainSetupDataWr.CheckMember));
                DesignMemberVM dm = myDesignMembers.Items.FirstOrDefault();
                mySetupWr.CheckMember = dm != null ? dm.MID : 0;
                myDesignMembers.SetActualItem(mySetupWr.CheckMember);
            }
            // A stale ActualDesignMember that disagrees with CheckMember is reset before the
            // membership check below.
            if (ActualDesignMember != mySetupWr.CheckMember)
            {
                mySetupWr.ResetProperty(nameof(ActualDesignMember));
            }
            // If the setup's value is still not a listed MID, the list's actual item ID is used;
            // the setter accepts it because that ID comes from the list.
            bool isFind = false;
            foreach (var d in myDesignMembers.Items)
            {
                if (d.MID == ActualDesignMember)
                    isFind = true;
            }
            if (!isFind)
                ActualDesignMember = myDesignMembers.ActualItemId;

            myDesignMembers.SetActualItem(ActualDesignMember);
            // Called by hand so the member list is wired and both setup values are written even
            // when the list's selection did not change.
            myDesignMembers_OnChangedActualItem(myDesignMembers.ActualItem, myDesignMembers.ActualItem);

            RaisePropertyChanged(nameof(ActualDesignMember));
            RaisePropertyChanged(nameof(ItemsSourceDM));
            RaisePropertyChanged(nameof(Members));
            RaisePropertyChanged(nameof(MoreThanOneDM));
            RaisePropertyChanged(nameof(SelectedItemDM));
            RaisePropertyChanged(nameof(DesignMembers));
        }
        /// <summary>
        /// Skipped unless InitializeDataContract has run, so repeated cleanups do nothing.
        /// </summary>
        protected override void CleanDataContract()
        {
            if (bInitialize)
            {
                CleanVM();

                base.CleanDataContract();
                bInitialize = false;
            }
        }
        /// <summary>
        /// Unsubscribes and disposes the current member list, every child view model and the
        /// design-member list.
        /// </summary>
        private void CleanVM()
        {
            myItemsSourceDM = null;
            if (myMembers != null)
            {
                myMembers.OnChangedActualItem -= myMembers_OnChangedActualItem;
                myMembers.Dispose();
            }
            foreach (var s in myChildVM)
            {
                s.Value.Dispose();
            }
            myDesignMembers.Dispose();
        }

        /// <summary>
        /// Unhooks the selection-manager handler and the member handler attached through the
        /// current design member.
        /// </summary>
        protected override void OnDispose()
        {
            base.OnDispose();
            mySelectManager.ActualItemChanged -= mySelectManager_ActualItemChanged;
            if (myDesignMembers.ActualItem != null)
                myDesignMembers.ActualItem.Members.OnChangedActualItem -= myMembers_OnChangedActualItem;
        }

        #region Wrappers
        /// <summary>
        /// The resolved service is kept in myService and used by every open, close, filter and copy
        /// call.
        /// </summary>
        protected override IWrController<EditDataContract> CreateDataWrapper(Unity.IUnityContainer container, IUrService ur)
        {
            myService = container.Resolve<DalSteelEditor>();
            var w = new TendonEditorWr(ur, myService);
            // Registering the wrapper lets other components resolve the same instance as
            // IWrDataRecorder.
            container.RegisterInstance<IWrDataRecorder>(w);
            var ww = container.Resolve<IWrDataRecorder>();
            return w;
        }
        /// <summary>
        /// Starts with no design member chosen and unit resolution and height; the undo/redo
        /// service retains it, and its change events are routed to MainDrawingSetup_OnChanged.
        /// </summary>
        protected override MainSetupDataWr CreateSetupWrapper(Unity.IUnityContainer container, IUrService ur)
        {
            var w = new MainSetupDataWr();
            w.ProdInfo = TendonEditorWr.GetBasicProdInfo();
            w.ActualDesignMember = 0;
            w.PanelOpened = true;
            w.Resolution = 1.0;
            w.UsedHeight = 1.0;
            ur.RegisterRetainedWrapper(w);
            w.OnWrapperChanged += MainDrawingSetup_OnChanged;
            return w;
        }

        #endregion

        /// <summary>
        /// Passes the items to the service as a list, or null when items is null; the result
        /// arrives through callback.
        /// </summary>
        internal void FilterItemsApplicable(IEnumerable<ModelItemIdentifier> items, Action<IEnumerable<ModelItemIdentifier>> callback)
        {
           myService.FilterApplicableItems(items?.ToList(), callback);
        }
        #region Open/Close Data
        /// <summary>
        /// On first open the actual item from the selection manager replaces myCheckMember before
        /// loading; once data is open the stored identifier is reused.
        /// </summary>
        public override void OpenData(Action<bool> callback)
        {
            if (!myIsDataOpened)
                mySelectManager.GetActualItem((id) =>
                {
                    myCheckMember = id;
                    OpenForActualDG(callback);
                }, this.PlugIn);
            else
                OpenForActualDG(callback);
        }
        /// <summary>
        /// On a readable model the wrapper is filled, the view state is built with bStart true only
        /// on the first open, and myCheckMember is taken from the loaded contract. The callback
        /// receives the read result in both cases.
        /// </summary>
        private void OpenForActualDG(Action<bool> callback)
        {
            myService.CanReadModel(myCheckMember, (b) =>
            {
                if (b)
                {
                    Wrapper.UpdateEditedPanel(myService.MainData);
                    InitializeDataContract(!myIsDataOpened);
                    myCheckMember = Wrapper.DataContract.CheckMember;
                    myIsDataOpened = true;
                }
                callback?.Invoke(b);
            });


        }
        /// <summary>
        /// Teardown waits for the service to finish closing, then clears the view state and wrapper
        /// before reporting back.
        /// </summary>
        public override void CloseData(Action callback)
        {
            myService.CloseModel(myCheckMember, () =>
           {
               CleanDataContract();
               Wrapper.CleanEditedPanel();
               myIsDataOpened = false;
               callback?.Invoke();
           });
        }
        /// <summary>
        /// myIsDataOpened stays true here, so OpenData reloads the same myCheckMember instead of
        /// asking the selection manager.
        /// </summary>
        public override void RefreshData(Action<bool> callback)
        {
            CleanDataContract();
            Wrapper.CleanEditedPanel();
            OpenData(callback);
        }

        /// <summary>
        /// Reacts to setup wrapper changes; a null property name is ignored.
        /// </summary>
        private void MainDrawingSetup_OnChanged(object sender, string propName, Type propType, object oldValue, object newValue)
        {
            if (propName != null)
            {
                switch (propName)
                {
                    // CheckMember and the display settings below share one response: notify
                    // ActualDesignGroup, redraw and refresh the ribbon.
                    case nameof(MainSetupDataWr.CheckMember):
                        RaisePropertyChanged(nameof(ActualDesignGroup));
                        UpdateDrawing();
                        UpdateRibbon();
                        break;
                    case "Preview":
                    case "PanelParams":
                    case "StructureRepr":
                    case "SteelPanelRepr":
                    case "VisualParams":
                        RaisePropertyChanged(nameof(ActualDesignGroup));
                        UpdateDrawing();
                        UpdateRibbon();
                        break;
                    // Keeps the value within the list by falling back to the first design member,
                    // then moves the list's selection to match.
                    case nameof(ActualDesignMember):
                        RaisePropertyChanged(nameof(ActualDesignMember));

                        bool isFind = false;
                        foreach (var d in myDesignMembers.Items)
                        {
                            if (d.MID == ActualDesignMember)
                                isFind = true;
                        }
                        if (!isFind)
                            ActualDesignMember = myDesignMembers.Items.First().MID;

                        if (myDesignMembers.ActualItemId != ActualDesignMember)
                            myDesignMembers.SetActualItem(ActualDesignMember);

                        break;
                    default:
                        break;
                }
            }
        }

        #endregion

        public override string TaskID
        {
            get => TaskGuid;
            set 
            {
                TaskGuid = value;
                // The string must be a TaskIdent name; Enum.Parse throws on any other text.
                mySetupWr.TaskIdent = (TaskIdent)Enum.Parse(typeof(TaskIdent), value);
            }
        }

        /// <summary>
        /// Method is called when actual item is changed.
        /// </summary>
        private void mySelectManager_ActualItemChanged(IPlugIn actualPlugin, ModelItemIdentifier _old, ModelItemIdentifier _new)
        {
            // Reacts only to changes raised for this plug-in, compared by plug-in GUID.
            if (actualPlugin != null && actualPlugin.PlugInInfo.Guid == (this.PlugIn as PlugInTendonCheck).PlugInInfo.Guid)
            {
                if (myCheckMember != _new)
                {
                    // With open data and unsaved changes in the owner's wrapper, the data is
                    // closed and reopened through ActualMemberChanged; otherwise the new
                    // identifier is only stored.
                    if (myIsDataOpened)
                    {
                        if (((PlugInTendonCheck)PlugIn).IsDirtyDataWrapper)
                        {
                            ActualMemberChanged(_old, _new);
                            return; 
                        }
                    }
                    myCheckMember = _new;
                }
            }
        }

        /// <summary>
        /// Compares item IDs with null read as 0: old ID 5 and new null give 0 against 5, so the
        /// data is closed and reopened; equal IDs do nothing.
        /// </summary>
        public void ActualMemberChanged(ModelItemIdentifier _oldId, ModelItemIdentifier _newId)
        {
            int newDG = _newId == null ? 0 : _newId.ID;
            int oldDG = myCheckMember == null ? 0 : myCheckMember.ID;

            if (newDG != oldDG)
            {
                CloseData(() =>
                {
                    myCheckMember = _newId;
                    // CloseData has cleared myIsDataOpened, so this OpenData takes the
                    // selection-manager branch, which sets myCheckMember again from the manager's
                    // actual item.
                    OpenData((b) =>
                    {
                        UpdateDrawing();
                        UpdateRibbon();
                    });
                });
            }
        }
        /// <summary>
        /// A Yes or No answer is passed to the service as its bool argument; Cancel reports false
        /// without calling the service.
        /// </summary>
        internal void CopyLTBGroup(int mid, Action<bool> callback)
        {
            MessageBoxService.OpenMessageBoxYesNoCancel(Text.Copy, Text.CopyLtbGroup, MessageDesign.Warning, (x) =>
            {
                if (x.HasValue)
                {
                    // The returned contract replaces the view state and the data is marked
                    // modified; the callback gets true only for a non-null contract.
                    myService.CopyPanelDataOntoWholeGroup(mid, myCheckMember, x.Value, (dataContract) => { UpdateDataContract(dataContract); Recorder.SetModified(); 
                        if (callback != null) callback(dataContract != null);
                    });
                }
                else
                {
                    callback?.Invoke(false);
                }
            });
        }
        internal void CopyLTBStructure(int mid, Action<bool> callback)
        {
            MessageBoxService.OpenMessageBoxYesNoCancel(Text.Copy, Text.CopyLtbStructure, MessageDesign.Warning, (x) =>
            {
                if (x.HasValue)
                {
                    myService.CopyPanelDataOntoWholeStructure(mid, myCheckMember, x.Value, (dataContract) =>
                    {
                        UpdateDataContract(dataContract);
                        Recorder.SetModified();
                        if (callback != null) callback(dataContract != null);
                    });
                }
                else
                {
                    callback?.Invoke(false);
                }
            });
        }
        /// <summary>
        /// Only a Yes answer copies; No reports false to the callback.
        /// </summary>
        internal void CopySteelMemberDataOntoGroup(int mid, Action<bool> callback)
        {
            MessageBoxService.OpenMessageBoxYesNo(Text.Copy, Text.CopyShearStudDgOntoGroup, MessageDesign.Warning, (x) =>
            {
                if (x == true)
                {
                    myService.CopySteelMemberDataOntoGroup(mid, myCheckMember, (dataContract) => { UpdateDataContract(dataContract);
                        Recorder.SetModified();
                        if (callback != null) callback(dataContract != null);
                    });
                }
                else if (x == false)
                {
                    callback?.Invoke(false);
                }
            });
        }
        internal void CopySteelMemberDataOntoStructure(int mid, Action<bool> callback)
        {
            MessageBoxService.OpenMessageBoxYesNo(Text.Copy, Text.CopyShearStudDgOntoStructure, MessageDesign.Warning, (x) =>
            {
                if (x == true)
                {
                    myService.CopySteelMemberDataOntoStructure(mid, myCheckMember, (dataContract) => { UpdateDataContract(dataContract);
                        Recorder.SetModified();
                        if (callback != null) callback(dataContract != null);
                    });
                }
                else if (x == false)
                {
                    callback?.Invoke(false);
                }
            });
        }
        /// <summary>
        /// Cleaning first is required because InitializeDataContract does nothing while bInitialize
        /// is still true.
        /// </summary>
        private void UpdateDataContract(MainDataContract dc)
        {
            CleanDataContract();
            Wrapper.CleanEditedPanel();
            Wrapper.UpdateEditedPanel(dc);
            InitializeDataContract(false);
        }

        #region Ribbon...

        /// <summary>
        /// Ribbon controls.
        /// </summary>
        /// <returns></returns>
        public override IEnumerable<System.Windows.Controls.Control> GetRibbonControls()
        {
            // Treated as the classic ribbon when no layout is registered in the container.
            TypeRibbon ribbonType = TypeRibbon.ClassicRibbon;
            if (_container.IsRegistered<IFrameworkLayout>())
                ribbonType = _container.Resolve<IFrameworkLayout>().RibbonType;
            if (ribbonType == TypeRibbon.ClassicRibbon)
            {
                List<System.Windows.Controls.Control> result = new List<System.Windows.Controls.Control>(base.GetRibbonControls());
                // The undo/redo group box is placed before the base controls.
                result.Insert(0, _container.Resolve<UrGroupBox>());
                return result;
            }
            return base.GetRibbonControls();
        }
        #endregion

        #region ActionCommands
        protected override void OnAction(string arg)
        {
        }
        /// <summary>
        /// Refuses every action argument, in line with the empty OnAction.
        /// </summary>
        protected override bool CanAction(string arg)
        {
            return false;
        }
        #endregion

    }

}
