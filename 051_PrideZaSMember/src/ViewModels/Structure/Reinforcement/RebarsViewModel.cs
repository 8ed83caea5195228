/*
 * Shows one longitudinal reinforcement group of the selected design member in a property grid,
 * backed by a Redux-style store. A store subscription reacts when the selected item or the design
 * members change. It caches the selected group as the model, renumbers the group's patterns and
 * rebuilds the pattern view models and column headers. User actions never edit the cached model in
 * place. Toggling relative positions or clicking a bar in the 2D scene works on a clone and
 * dispatches an update, and deleting dispatches a delete action. The resulting state then flows
 * back through the subscription.
 */
namespace PrideZa.SMember.ViewModels.Structure.Reinforcement
{
    using GALVENO;
    using CI.Common.CheckMember;
    using CI.ControlLibraryWpf;
    using CI.ControlLibraryWpf.Controls;
    using static CI.ControlLibraryWpf.SceneControl2D;
    using CI.ControlLibraryWpf.WpfPresenterScene2D;
    using CI.Geometry3D;
    using CI.SceneDrw2D;
    using GALVENO.Services.Common;
    using GALVENO.Services.Concrete.Common;
    using GALVENO.Services.Concrete.ReinforcedSection;
    using GALVENO.Services.Interfaces.Structure;
    using GALVENO.StructModel.Layout;
    using GALVENO.StructModel.Structure;
    using CI.StructuralElements;
    using SyneLin.Common;
    using SyneLin.Common.Addins;
    using SyneLin.Common.PlugIn;
    using SyneLin.Controls.PropertyGrid;
    using PrideZa.Diagnostics;
    using PrideZa.Store.Model;
    using PrideZa.SMemberStore.States;
    using Prism.Commands;
    using Prism.Events;
    using Prism.Mvvm;
    using Prism.Services.Dialogs;
    using Redux;
    using System;
    using System.Collections.Generic;
    using System.Collections.Immutable;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Reactive.Concurrency;
    using System.Reactive.Linq;
    using System.Reactive.Subjects;
    using System.Windows;
    using System.Windows.Input;

    public class RebarsViewModel : ReduxPropertyGridViewModelBase
    {
        /// <summary>
        /// Shared by all instances; it records exceptions caught while handling store changes.
        /// </summary>
        private static readonly IIdeaLogger ideaLogger = Logger.CreateLogger<RebarsViewModel>();

        private readonly IUnitsProvider units;

        /// <summary>
        /// The subscription writes this field directly rather than through Relative, so loading
        /// state does not run OnRelativePropertyChanged and dispatch an update.
        /// </summary>
        private bool relative;

        /// <summary>
        /// The group from the last handled state, replaced on each relevant store change. Edits
        /// clone it so the instance held by the state is left unchanged.
        /// </summary>
        private IRebarSingleGroup model;

        /// <summary>
        /// Set to the rendered pattern list after each refresh, and set back to null when a group
        /// with a different Id arrives.
        /// </summary>
        private IList<IRebarSingleGroupPattern> rebarPatternBaseList;
        private RebarPatternBaseViewModel selectedRebarPatternBase;

        private Drawing2DControl myDetailDrawing;

        /// <summary>
        /// Key of the grid category holding Relative; the Geometry category uses its resource text
        /// as its key.
        /// </summary>
        private const String ZoneCategory = "zc";
        private string beginPositionResource;
        private string endPositionResource;

        public ObservableCollection<RebarPatternBaseViewModel> RebarPatternBaseList { get; } =
            new ObservableCollection<RebarPatternBaseViewModel>();

        public string Name { get; set; }

        public string ItemType { get; set; }

        public double MemberLength { get; set; }

        public string MaterialName { get; set; }

        public string NumberOfBarsAndDiameter { get; set; }

        /// <summary>
        /// Reads the cached model, so it needs a handled state first; each pattern view model
        /// receives this value when created.
        /// </summary>
        public bool Imported
        {
            get
            {
                return model.IsImported;
            }
        }

        /// <summary>
        /// Filled by SetHeaderResources with the begin label, plus a new line and the length unit
        /// symbol in absolute mode.
        /// </summary>
        public string BeginPositionResource { 
            get => beginPositionResource; 
            set => SetProperty(ref beginPositionResource, value); 
        }

        public string EndPositionResource { get => endPositionResource; set => SetProperty(ref endPositionResource, value); }

        public bool Relative
        {
            get
            {
                return this.relative;
            }

            set
            {
                SetProperty(ref this.relative, value, this.OnRelativePropertyChanged);
            }
        }

        public Drawing2DControl MyDetailDrawing
        {
            get
            {
                return myDetailDrawing;
            }
            set
            {
                SetProperty(ref myDetailDrawing, value);
            }
        }

        public RebarPatternBaseViewModel SelectedRebarPatternBase
        {
            get
            {
                return this.selectedRebarPatternBase;
            }

            set
            {
                // Check whether value is not null, because of set SelectedRebarPatternBase to null from code behind.
                if (value != null)
                {
                    // SetProperty runs OnRebarChanged only when the reference actually changes.
                    SetProperty(ref this.selectedRebarPatternBase, value, this.OnRebarChanged);
                }
            }
        }

        public ICommand CopyCommand { get; }

        public ICommand DeleteCommand { get; }

        public RebarsViewModel(
            IStore<SMemberState> store,
            IUnitsProvider units, IDialogService ds,
            IEventAggregator eventAggregator)
            : base(store, units, eventAggregator, ds)
        {
            this.units = units;

            // Runs before the commands are created, during construction.
            AspectFactory.SetPropertyName(this);

            CopyCommand = new DelegateCommand(OnCopy);
            DeleteCommand = new DelegateCommand(OnDelete);
        }

        /// <summary>
        /// Calls ExitAddin(false) on every pattern view model first, then ExitAddin(true) on the
        /// selected one. The selected one is switched last, so it ends with true.
        /// </summary>
        private void OnRebarChanged()
        {
            ObservableCollection<RebarPatternBaseViewModel> list = this.RebarPatternBaseList;
            list.ForEach(item => item.ExitAddin(false));

            if (this.SelectedRebarPatternBase != null)
            {
                this.selectedRebarPatternBase.ExitAddin(true);
            }

            this.SetActivitiesEnabled();
        }

        private void OnCopy()
        {
        }

        /// <summary>
        /// Reads the design member from the current selection, chooses what becomes selected once
        /// this group is gone, and dispatches the delete for this group's Id.
        /// </summary>
        private void OnDelete()
        {
            var appState = this.store.GetState();
            var designMemberId = appState.NotPersistent.SelectedItem.GetDesignMemberId();
            var rdm = appState.GetReinforcedDesignMember(designMemberId);

            var selectedItem = this.GetNextSelectedItem(rdm, designMemberId);
            var deleteItemAction = new DeleteItemAction(this.model.Id, SelectedItemType.ReinforcementSingleGroup, selectedItem);
            this.store.Dispatch(deleteItemAction);
        }

        /// <summary>
        /// With fewer than two items in total (groups plus stirrups), selection falls back to the
        /// design member itself with -1 as its parent. Otherwise the next group in Reinforcement
        /// order is preferred, then the previous one, then the first stirrup. Example: groups keyed
        /// 3, 5 and 7 with 7 deleted give i = 2, which has no next group, so 5 is chosen.
        /// </summary>
        private SelectedItem GetNextSelectedItem(IReinforcedDesignMember rdm, int designMemberId)
        {
            if (rdm.Reinforcement.Count + rdm.Stirrups.Count < 2)
            {
                return new SelectedItem(designMemberId, SelectedItemType.DesignMember, -1);
            }

            var newId = -1;
            var newType = SelectedItemType.ReinforcementSingleGroup;
            // There is no break; if keys are unique, at most one entry matches this model.
            for (var i = 0; i < rdm.Reinforcement.Count; i++)
            {
                var rr = rdm.Reinforcement.ElementAt(i);
                if (rr.Key == this.model.Id)
                {
                    if (i + 1 < rdm.Reinforcement.Count)
                    {
                        rr = rdm.Reinforcement.ElementAt(i + 1);
                        newId = rr.Key;
                    }
                    else if (i - 1 >= 0)
                    {
                        rr = rdm.Reinforcement.ElementAt(i - 1);
                        newId = rr.Key;
                    }
                }
            }

            // Reached when this group has no neighbouring group, for example when it is the only
            // group but stirrups exist.
            if (newId == -1)
            {
                var first = rdm.Stirrups.First();
                newId = first.Key;
                newType = SelectedItemType.ReinforcementStirrup;
            }

            return new SelectedItem(newId, newType, designMemberId);
        }

        /// <summary>
        /// Relative positions are unitless, so only absolute mode appends the length unit symbol on
        /// a second line of the header.
        /// </summary>
        private void SetHeaderResources()
        {
            var position = this.UnitsProvider.UnitsSettings.GetUnitData(TypeUnit.Length);

            var additionalText = this.relative ?
                string.Empty :
                Environment.NewLine + position.Symbol;

            this.BeginPositionResource = SR.PropertyBeginPosition + additionalText;
            this.EndPositionResource = SR.PropertyEndPosition + additionalText;
        }

        /// <summary>
        /// Runs after the user toggles Relative. The clone's patterns are converted using
        /// MemberLength, the headers are updated at once, and the clone is dispatched. The cached
        /// model stays unchanged until the store sends the new state.
        /// </summary>
        private void OnRelativePropertyChanged()
        {
            var designMemberId = this.store.GetState().NotPersistent.SelectedItem.GetDesignMemberId();
            var model = this.model.Clone() as IRebarSingleGroup;
            model.ResourceProvider.ForEach(item =>
            {
                if (this.Relative)
                {
                    item.ConvertToRelative(this.MemberLength);
                    return;
                }

                item.ConvertToAbsolute(this.MemberLength);
            });

            this.SetHeaderResources();

            this.store.Dispatch(new UpdateRebarSingleGroupAction(model, designMemberId));
        }

        /// <summary>
        /// Builds a 2D control with the status display and toolbar actions switched off and mouse
        /// hits routed to OnHitMouseInScene. It loads this group's layout scene for the selected
        /// pattern's Id, or 1 when nothing is selected.
        /// </summary>
        private Drawing2DControl GetDrawingControl()
        {
            Drawing2DControl control = new Drawing2DControl();

            control.ToolbarControl.SetStatusControl(StatusCoordShape.None);

            control.ToolbarControl.ActionToolbar = ToolbarAction.None;

            control.ToolbarControl.Presenter.AssignHitMouse(this.OnHitMouseInScene);

            var scene = SectionService.RebarLayoutLoadScene(
                this.store,
                this.model.Layout,
                this.model.Id,
                false,
                this.SelectedRebarPatternBase != null ? this.SelectedRebarPatternBase.Id : 1);

            // The scene is handed over through the startup callback rather than assigned
            // immediately.
            control.AssignStartup(action => action(scene), FlagAlignment.None);
            return control;
        }

        /// <summary>
        /// Handles only the first scene item that carries a reinforcement bar. The bar's mark is
        /// turned into this group's bar id using the group index and offset decoded from the group
        /// Id. The click is ignored when the group's pattern has no bar with that id. Otherwise the
        /// selected pattern's entry for the bar is toggled, or an entry is added, and the clone is
        /// dispatched.
        /// </summary>
        private void OnHitMouseInScene(IFrameworkDepend caller, IList<object> scenedata, Point pt)
        {
            var item = scenedata.OfType<ISceneItem>().FirstOrDefault();
            if (item != null)
            {
                if (item.Data != null)
                {
                    var designMemberId = this.store.GetState().NotPersistent.SelectedItem.GetDesignMemberId();
                    // Cloned so the state's group is not altered before the update action is
                    // dispatched.
                    var rebar = this.model.Clone() as IRebarSingleGroup;
                    if (!(item.Data is IReinfBarBase reinfBar))
                    {
                        return;
                    }

                    var groupIndex = RebarNumbering.DecodeGroup(rebar.Id, out var offset);
                    var idBar = RebarNumbering.GetBarId(offset, groupIndex, reinfBar.GetMarkNumber());

                    if (!rebar.Pattern.Any(r => r.GetMarkNumber() == idBar))
                    {
                        return;
                    }

                    foreach (var pattern in rebar.ResourceProvider)
                    {
                        var rebarPatternBase = pattern as RebarPatternBase;
                        if (pattern != null)
                        {
                            // Only the pattern whose renumbered Id matches the selected pattern
                            // view model is changed.
                            if (this.SelectedRebarPatternBase != null && rebarPatternBase.Id == this.SelectedRebarPatternBase.Id && reinfBar != null)
                            {
                                var info = pattern.Selection.FirstOrDefault(selection => selection.GetMarkNumber() == idBar);
                                if (info != null)
                                {
                                    info.Selected = !info.Selected;
                                }
                                else
                                {
                                    var newSelectionItem = new RebarSingleSelection(idBar);
                                    newSelectionItem.Selected = false;
                                    pattern.Selection.Add(newSelectionItem);
                                }
                            }
                        }
                    }

                    // Dispatched whenever the clicked bar belongs to the group, even if no pattern
                    // matched the selection.
                    this.store.Dispatch(new UpdateRebarSingleGroupAction(rebar, designMemberId));
                }
            }
        }

        /// <summary>
        /// Does nothing before initialization. It registers a Geometry category with two read-only
        /// items, whose labels are the header texts, and a separate category with the editable
        /// Relative switch.
        /// </summary>
        protected override void BuildProperties()
        {
            if (!this.IsProperlyInicialized)
            {
                return;
            }

            PGCategory drawingCategory = this.RegisterCategory(
                SR.Geometry,
                SR.Geometry,
                null);
            PGItem beginPositionProperty = this.RegisterPGItem(
                SR.Geometry,
                nameof(this.BeginPositionResource),
                SR.PropertyBegin, null, null,
                readOnly: true);

            PGItem endPositionProperty = this.RegisterPGItem(
                SR.Geometry,
                nameof(this.EndPositionResource),
                string.Format(SR.PropertyBeginEndPositionToolTip, "5,6", SR.PropertyEnd, "50%"), null, null,
                readOnly: true);

            var category = this.RegisterCategory(
                 ZoneCategory,
                 SR.PropertyOthers,
                 null);

            PGItem relativeProperty = this.RegisterPGItem(
                 ZoneCategory,
                 nameof(this.Relative),
                 SR.PropertyRelative, null, null,
                 readOnly: false);
        }

        /// <summary>
        /// Returns the subscription; disposing it stops all updates from the store.
        /// </summary>
        protected override IDisposable SubsribeStoreChangesInternal(IStore<SMemberState> store)
        {
            // With no pattern selected yet, the last pattern is treated as selected; otherwise the
            // match is by Id. A freshly loaded group therefore starts with its last pattern
            // active.
            bool IsSelectedPattern(IRebarSingleGroupPattern pattern, IRebarSingleGroupPattern lastPattern)
            {
                if (this.SelectedRebarPatternBase == null)
                {
                    return (lastPattern as RebarPatternBase).Id == (pattern as RebarPatternBase).Id;
                }

                return this.SelectedRebarPatternBase.Id == (pattern as RebarPatternBase).Id;
            }

            // Anonymous-type equality compares both members with Equals, so state changes that
            // touch neither the selection nor the design members are filtered out.
            return store
                .DistinctUntilChanged(state => new
                {
                    SelectedItem = state.NotPersistent?.SelectedItem,
                    DesignMembers = state.Input?.Structure?.DesignMembers,
                })
                .Subscribe(state =>
                {
                    try
                    {
                        var selectedItem = state.NotPersistent?.SelectedItem;
                        if (selectedItem != null)
                        {
                            var selectedDesignMemberId = selectedItem.GetDesignMemberId();
                            // The title shows the design member's name only when the id resolves
                            // to a non-null member.
                            if (state.Input.Document.DesignMembers.TryGetValue(selectedDesignMemberId, out var designMember) && designMember != null)
                            {
                                var wrapper = new DesignMemberWrapper(designMember);
                                this.Title = wrapper.Name;
                            }
                        }

                        var rebar = state.GetSelectedContentModel() as IRebarSingleGroup;
                        if (rebar != null)
                        {
                            this.Name = rebar.Name;
                            this.ItemType = SR.LongitudinalReinforcement;

                            // Must be computed before the model is replaced, so a change to
                            // another group can be detected.
                            var sameRebar = this.model != null && this.model.Id == rebar.Id;
                            this.model = rebar;

                            var rebarSingle = rebar.Pattern.GetRebar(0);
                            if (rebarSingle != null)
                            {
                                this.MaterialName = rebarSingle.Material.Name;
                                // The pattern's bar count and the first bar's diameter, scaled by
                                // 1000, fill the format string.
                                this.NumberOfBarsAndDiameter = string.Format(SR.NumBarsDiaFormat, rebar.Pattern.Count, rebarSingle.Diameter * 1000d);
                            }

                            if (!sameRebar)
                            {
                                this.rebarPatternBaseList = null;
                            }

                            // Ensures an empty list, so the renumbering, Count and refresh below
                            // can run.
                            if (rebar.ResourceProvider == null)
                            {
                                rebar.ResourceProvider = new List<IRebarSingleGroupPattern>();
                            }

                            var designMemberId = state.NotPersistent.SelectedItem.GetDesignMemberId();

                            // Ids are rewritten as 1..n in list order on every refresh; for three
                            // patterns they become 1, 2 and 3. Selection matching and the scene
                            // both rely on these Ids.
                            int incrementId = 1;
                            rebar.ResourceProvider.ForEach(pattern =>
                            {
                                (pattern as RebarPatternBase).Id = incrementId;
                                incrementId++;
                            });
                            // Taken from the first pattern, or true when there are none. It is
                            // written to the field so no update is dispatched.
                            this.relative = rebar.ResourceProvider.Count > 0 ? rebar.ResourceProvider.FirstOrDefault().GetIsRelative() : true;
                            this.SetHeaderResources();

                            this.SetActivitiesEnabled();

                            // The first lambda creates a view model for a pattern, and the second
                            // passes a pattern to an existing view model through SetModel.
                            ReduxViewModelBase.RefreshCollection(
                                null,
                                rebar.ResourceProvider,
                                this.RebarPatternBaseList,
                                pattern => new RebarPatternBaseViewModel(
                                    pattern,
                                    IsSelectedPattern(pattern, rebar.ResourceProvider.Last()),
                                    this.Imported,
                                    rebar.Id,
                                    designMemberId,
                                    store,
                                    this.dialogService),
                                (vm, m) =>
                                {
                                    vm.SetModel(m);
                                });

                            this.rebarPatternBaseList = rebar.ResourceProvider;

                            // Refreshes the grid items so they show the new header texts and
                            // Relative value.
                            this.ResetProperties(SR.Geometry);
                            this.ResetProperties(nameof(this.EndPositionResource));
                            this.ResetProperties(nameof(this.Relative));
                        }
                    }
                    catch (Exception e)
                    {
                        // Exceptions are logged inside the handler, so one faulty state does not
                        // end the subscription.
                        ideaLogger.LogError($"{nameof(RebarsViewModel)} Exception occured {nameof(this.SubsribeStoreChangesInternal)}", e);
                    }
                });
        }
    }
}
