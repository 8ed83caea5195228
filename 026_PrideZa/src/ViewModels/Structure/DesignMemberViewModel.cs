/*
 * Shows the first design member in the current selection in a property grid and turns grid edits
 * into store actions. A store subscription calls OnStateChanged, which copies the member's names,
 * nodes, length, cross-sections, rotation and eccentricities into backing fields and lists the
 * substructures that use the member. The editable setters and the cross-section edit and add
 * handlers first ask IsModuleClosedOrAskUser, then dispatch actions built from the CheckBotModel
 * container of the current state. SelectedDesignMember is shared by all of these, and edits target
 * whichever member the last state change selected.
 */
using GALVENO.UI.Common;
using GALVENO.StructModel.Structure;
using SyneLin.Common;
using PrideZa.ConnectionModel.Messages;
using SyneLin.Controls.PropertyGrid;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using StructModel = GALVENO.StructModel;
using CrossSection = GALVENO.StructModel.Libraries.CrossSection;
using ViewModelBase = GALVENO.UI.Common.Mvvm.ViewModelBase;
using GALVENO.Services.Common;
using SyneLin.DRDesignPresenter.Messages.SelectorModel;
using PrideZa.PropertyGrid;
using Redux;
using PrideZa.ViewModels.AppState;
using PrideZa.Store.Services;
using System.Collections.Immutable;
using System.Reactive.Linq;
using PrideZa.AppAutomation;
using PrideZa.ViewModels.Storage;
using PrideZa.SettingsStore;
using PrideZa.PropertyGrid.ViewModelHelpers;
using GALVENO.StructModel.Exceptions;
using PrideZa.Configurator;
using PrideZa.ConnectionChecks.UI;
using PrideZa.ViewModels.Input;
using System.Reactive.Concurrency;
using CI.DataModel;
using CI.Loading;
using SyneLin.Controls.UIUtils;
using SyneLin.OpenModel;
using PrideZa.Diagnostics;
using PrideZa.SettingsUI.ViewModels;
using PrideZa.ConnectionChecks;
using PrideZa.Structure;
using PrideZa.ViewModels.Structure.PropertyGridEdits;
using PrideZa.ViewModels.Modules;
using GALVENO.UI.Services.Helpers;
using PrideZa.Store;
using PrideZa.Store.ToolboxSettingsDomain;
using PrideZa.Store.States;
using PrideZa.ViewModels.CheckBotModels;
using Prism.Services.Dialogs;
using Prism.Events;
using CI.Common.CheckMember;
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.Material;

namespace PrideZa.ViewModels.Structure
{
	internal sealed class DesignMemberViewModel : ReduxPropertyGridViewModelBase
	{
		/// <summary>
		/// Key of the grid category that holds the two substructure lists; UpdateVisibility also
		/// uses it to hide the whole category.
		/// </summary>
		private const string SubstructuresCategory = "ss";

		private static readonly IIdeaLogger ideaLogger = PrideZa.Diagnostics.LoggerProvider.CreateLogger(typeof(MenuViewModel).FullName, LoggerCreationOptions.None);

		private readonly IModuleService moduleService;

		private readonly IBimService bimService;

		private string name;

		private double length;

		private string beginNode;

		private string endNode;

		private string elements1D;

		private IPropertyGridItem cssItem;

		private IPropertyGridItem dm_is_am_ctrl;

		private IPropertyGridItem dm_is_rm_ctrl;

		private CrossSection.ICrossSection crossSectionBegin;

		private CrossSection.ICrossSection crossSectionEnd;

		private string crossSectionBeginMaterial;

		private double rotation;

		private double eccentricityY;

		private double eccentricityZ;

		/// <summary>
		/// Substructures whose analytical-model design members include the selected member; every
		/// tuple's IsAm holds that same member, and IsChecked starts false.
		/// </summary>
		private List<(IDesignMember IsAm, ConnectedMemberType Type, ISubStructure Ss, bool IsChecked)> dm_as_am = [];

		/// <summary>
		/// Same shape as dm_as_am, but filled from each substructure's result design members.
		/// </summary>
		private List<(IDesignMember IsAm, ConnectedMemberType Type, ISubStructure Ss, bool IsChecked)> dm_as_rm = [];

		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				SetProperty(ref name, value, "Name");
			}
		}

		public double Length
		{
			get
			{
				return length;
			}
			set
			{
				SetProperty(ref length, value, "Length");
			}
		}

		public string Elements1D
		{
			get
			{
				return elements1D;
			}
			set
			{
				SetProperty(ref elements1D, value, "Elements1D");
			}
		}

		public string BeginNode
		{
			get
			{
				return beginNode;
			}
			set
			{
				SetProperty(ref beginNode, value, "BeginNode");
			}
		}

		public string EndNode
		{
			get
			{
				return endNode;
			}
			set
			{
				SetProperty(ref endNode, value, "EndNode");
			}
		}

		/// <summary>
		/// Set only in OnStateChanged; stays null until a selection contains a design member, and
		/// BuildProperties builds nothing while it is null.
		/// </summary>
		private IDesignMember SelectedDesignMember { get; set; }

		public CrossSection.ICrossSection CrossSectionBegin
		{
			get
			{
				return crossSectionBegin;
			}
			set
			{
				// A null value is ignored, so clearing the combo never dispatches a change.
				if (value != null)
				{
					if (!IsModuleClosedOrAskUser())
					{
						// The user declined, so the field keeps its old value and a change
						// notification makes the bound editor read that old value back.
						RaisePropertyChanged("CrossSectionBegin");
						return;
					}
					SetProperty(ref crossSectionBegin, value, () =>
					{
						// The state is read at the moment of the edit, so the action uses the
						// CheckBotModel container current at that time.
						State state = store.GetState();
						store.Dispatch(ActionExtensions.ChangeDesignMemberCss(value, SelectedDesignMember, state.GetContainer<CheckBotModel>()));
					}, "CrossSectionBegin");
				}
			}
		}

		public CrossSection.ICrossSection CrossSectionEnd
		{
			get
			{
				return crossSectionEnd;
			}
			set
			{
				SetProperty(ref crossSectionEnd, value, "CrossSectionEnd");
			}
		}

		public string CrossSectionBeginMaterial
		{
			get
			{
				return crossSectionBeginMaterial;
			}
			set
			{
				SetProperty(ref crossSectionBeginMaterial, value, "CrossSectionBeginMaterial");
			}
		}

		public double Rotation
		{
			get
			{
				return rotation;
			}
			set
			{
				SetProperty(ref rotation, value, "Rotation");
			}
		}

		public double EccentricityY
		{
			get
			{
				return eccentricityY;
			}
			set
			{
				// On refusal the field is left unchanged and no action is dispatched.
				if (!IsModuleClosedOrAskUser())
				{
					return;
				}
				SetProperty(ref eccentricityY, value, () =>
				{
					State state = store.GetState();
					// The action always carries both offsets, so the new Y value is sent with the
					// Z value already held.
					store.Dispatch(ActionExtensions.ChangeDesignMemberEccentricity(SelectedDesignMember, value, EccentricityZ, state.GetContainer<CheckBotModel>()));
				}, "EccentricityY");
			}
		}

		public double EccentricityZ
		{
			get
			{
				return eccentricityZ;
			}
			set
			{
				if (!IsModuleClosedOrAskUser())
				{
					return;
				}
				SetProperty(ref eccentricityZ, value, () =>
				{
					State state = store.GetState();
					// Mirrors EccentricityY: the new Z value is paired with the current
					// EccentricityY.
					store.Dispatch(ActionExtensions.ChangeDesignMemberEccentricity(SelectedDesignMember, EccentricityY, value, state.GetContainer<CheckBotModel>()));
				}, "EccentricityZ");
			}
		}

		public List<(IDesignMember IsAm, ConnectedMemberType Type, ISubStructure Ss, bool IsChecked)> DM_as_AM
		{
			get
			{
				return dm_as_am;
			}
			set
			{
				// Find returns a default tuple when no entry is checked, so Ss is null and
				// OnSelectSubStructure returns without dispatching.
				SetProperty(ref dm_as_am, value, () => OnSelectSubStructure(value.Find(x => x.IsChecked).Ss), "DM_as_AM");
			}
		}

		public List<(IDesignMember IsAm, ConnectedMemberType Type, ISubStructure Ss, bool IsChecked)> DM_as_RM
		{
			get
			{
				return dm_as_rm;
			}
			set
			{
				SetProperty(ref dm_as_rm, value, () => OnSelectSubStructure(value.Find(x => x.IsChecked).Ss), "DM_as_RM");
			}
		}

		public DesignMemberViewModel(IStore<State> store, IUnitsProvider units, IDialogService ds, IEventAggregator eventAggregator, IBimService bimService, IModuleService moduleService)
			: base(store, units, eventAggregator, ds)
		{
			this.bimService = bimService;
			this.moduleService = moduleService;
			// SelectedDesignMember is still null here, so any property build triggered now
			// produces no items.
			UpdateEditor();
		}

		protected override void BuildProperties()
		{
			if (SelectedDesignMember == null)
			{
				return;
			}
			// Length units apply to Length, angle units to Rotation and displacement units to both
			// eccentricities.
			IUnitData unitPerpendicular = Units.UnitSystem.GetUnit(TypeUnit.Length);
			IUnitData unit = Units.UnitSystem.GetUnit(TypeUnit.Angle);
			IUnitData unit2 = Units.UnitSystem.GetUnit(TypeUnit.Displacement);
			PGCategory generalCategory = this.CreateCategory("General", PropertyGridCategoriesSorting.Alphabetical);
			// Only CrossSectionBegin, the two eccentricities and the two substructure lists are
			// editable; every other item is read-only.
			this.ObjectItem("General", "Name", (DesignMemberViewModel x) => x.Name, null, null, isReadOnly: true);
			this.ObjectItem("General", "Elements1D", (DesignMemberViewModel x) => x.Elements1D, null, null, isReadOnly: true);
			this.ObjectItem("General", "BeginNode", (DesignMemberViewModel x) => x.BeginNode, null, null, isReadOnly: true);
			this.ObjectItem("General", "EndNode", (DesignMemberViewModel x) => x.EndNode, null, null, isReadOnly: true);
			this.ObjectItem("General", "Length", (DesignMemberViewModel x) => x.Length, null, unitPerpendicular, null, isReadOnly: true);
			// The item is kept so UpdateCssItemsSource can later replace its list of choices;
			// OnEditCss and OnAddCss are passed as its edit and add actions.
			cssItem = this.ObjectItem("General", "CrossSectionBegin", (DesignMemberViewModel x) => x.CrossSectionBegin, OnEditCss, OnAddCss, null, isReadOnly: false);
			this.ObjectItem("General", "CrossSectionBeginMaterial", (DesignMemberViewModel x) => x.CrossSectionBeginMaterial, null, null, isReadOnly: true);
			this.ObjectItem("General", "Rotation", (DesignMemberViewModel x) => x.Rotation, null, unit, null, isReadOnly: true);
			this.ObjectItem("General", "EccentricityY", (DesignMemberViewModel x) => x.EccentricityY, null, unit2, null, isReadOnly: false);
			this.ObjectItem("General", "EccentricityZ", (DesignMemberViewModel x) => x.EccentricityZ, null, unit2, null, isReadOnly: false);
			PGCategory category = this.CreateCategory(SubstructuresCategory, PropertyGridCategoriesSorting.DictionaryOrder);
			dm_is_am_ctrl = this.ObjectItem(SubstructuresCategory, "DM_as_AM", (DesignMemberViewModel x) => x.DM_as_AM, null, null, isReadOnly: false);
			dm_is_rm_ctrl = this.ObjectItem(SubstructuresCategory, "DM_as_RM", (DesignMemberViewModel x) => x.DM_as_RM, null, null, isReadOnly: false);
		}

		internal override void UpdateVisibility()
		{
			// Each list's item is shown only when that list has entries, and the category is shown
			// when either has. For example, two analytical-model entries and no result entries
			// show DM_as_AM, hide DM_as_RM and keep the category visible.
			this.SetVisible("DM_as_AM", dm_as_am.Count > 0);
			this.SetVisible("DM_as_RM", dm_as_rm.Count > 0);
			this.SetVisible(SubstructuresCategory, dm_as_am.Count > 0 || dm_as_rm.Count > 0);
		}

		protected override IDisposable SubsribeStoreChangesInternal(IStore<State> store)
		{
			// OnStateChanged runs only when the pair of selected items and CheckBotModel container
			// differs from the previous pair, so unrelated state updates do not rebuild the grid.
			return store.DistinctUntilChanged((State state) => (state.SelectedItems, state.GetContainer<CheckBotModel>())).Subscribe(OnStateChanged);
		}

		private bool IsModuleClosedOrAskUser()
		{
			// Both the connection and member modules go to the helper in one call, so a single
			// prompt covers the consequences for both.
			IConnectionModule connectionModule = moduleService.GetModule<IConnectionModule>();
			IMemberModule memberModule = moduleService.GetModule<IMemberModule>();
			if (!ModuleHelper.CheckConsequencesAndAskIfPerform(base.dialogService, new IModule[] { connectionModule, memberModule }))
			{
				ideaLogger.Info("Action aborted by user.");
				// Callers treat false as "do nothing" and return before any dispatch.
				return false;
			}
			return true;
		}

		private void UpdateCssItemsSource(IEnumerable<CrossSection.ICrossSection> values)
		{
			(cssItem as PGCombo).ItemsSource = values;
		}

		private void OnEditCss()
		{
			if (!IsModuleClosedOrAskUser())
			{
				return;
			}
			try
			{
				// The state read here is the one whose CheckBotModel container the edit callback
				// uses when it builds its actions.
				State state = store.GetState();
				if (SelectedDesignMember != null)
				{
					// The callback dispatches one combined action: a script entry recording the
					// edited section with its new and updated materials, followed by assigning
					// that section to the selected member.
					base.ReduxService.EditCheckBotCss(state, (CrossSection.ICrossSection editedCss, IList<IMaterial> newMaterials, IList<IMaterial> updatedMaterials) =>
						store.Dispatch(ActionExtensions.Combine(SelectionActionExtensions.AddScript(CSScriptExtensions.EditCss(editedCss, newMaterials, updatedMaterials, state.GetContainer<CheckBotModel>())), ActionExtensions.ChangeDesignMemberCss(editedCss, SelectedDesignMember, state.GetContainer<CheckBotModel>()))));
				}
			}
			catch (Exception exception)
			{
				ideaLogger.Error("Error occured during updating CSS!", exception);
			}
		}

		private void OnAddCss()
		{
			if (!IsModuleClosedOrAskUser())
			{
				return;
			}
			try
			{
				State state = store.GetState();
				if (state.GetContainer<CheckBotModel>().TryGetContainer<CrossSection.ICrossSection>(out IContainer<CrossSection.ICrossSection> data))
				{
					// The new id is one more than the largest existing id: ids 3, 7 and 7 group to
					// keys 7 and 3, the first key after descending order is 7, and num becomes 8.
					int num = data.GroupBy((CrossSection.ICrossSection c) => c.Id).OrderByDescending((IGrouping<int, CrossSection.ICrossSection> c) => c.Key).First().Key + 1;
					// As in OnEditCss, the created section is recorded as a script and assigned to
					// the selected member in one combined dispatch.
					state.TryCreateCss(num, (CrossSection.ICrossSection newCss, IList<IMaterial> newMaterials, IList<IMaterial> updatedMaterials) =>
						store.Dispatch(ActionExtensions.Combine(SelectionActionExtensions.AddScript(CSScriptExtensions.EditCss(newCss, newMaterials, updatedMaterials, state.GetContainer<CheckBotModel>())), ActionExtensions.ChangeDesignMemberCss(newCss, SelectedDesignMember, state.GetContainer<CheckBotModel>()))));
				}
			}
			catch (Exception exception)
			{
				ideaLogger.Error("Error occured during adding new CSS!", exception);
			}
		}

		private void OnSelectSubStructure(ISubStructure ss)
		{
			State state = store.GetState();
			if (ss == null)
			{
				return;
			}

			// The substructure is wrapped as a selection item keyed by its id, and the dispatched
			// action selects that substructure through the BIM service.
			SelectedItem selectedItem = new SelectedItem(ss.Id, typeof(SubStructure), "");
			store.Dispatch(selectedItem.ToSelectedStructure(bimService, state.GetContainer<CheckBotModel>()));
		}

		private void OnStateChanged(State state)
		{
			try
			{
				State projectState = state;
				// Each selected item is resolved to its data object; items that are not design
				// members are then filtered out.
				IEnumerable<object> dataObjects = projectState.SelectedItems.Select((SelectedItem x) => projectState.DataObjectFromSelectionItem(x));
				List<IDesignMember> source = (from x in dataObjects
											  select x as IDesignMember into y
											  where y != null
											  select y).ToList();
				// If the selection holds no design member, the fields and grid keep showing the
				// previous member.
				if (source.Count > 0)
				{
					IDesignMember designMember = source[0];
					// Compared by id before SelectedDesignMember is replaced, so it tells whether
					// the same member was selected again.
					bool isSameDesignMember = SelectedDesignMember != null && SelectedDesignMember.Id == designMember.Id;
					SelectedDesignMember = designMember;
					// Values below are written to the backing fields rather than the properties,
					// so the setters' module prompt and dispatch do not run for store-driven
					// updates.
					Name = designMember.Name;
					IList<IModelItem> modelItems = designMember.Members;
					IMember1D[] members = modelItems?.OfType<IMember1D>().ToArray();
					// The first element of the first member and the last element of the last
					// member give the ends of the whole design member.
					IElement1D firstElement = members?.FirstOrDefault()?.Elements1D?.FirstOrDefault();
					IElement1D lastElement = members?.LastOrDefault()?.Elements1D?.LastOrDefault();
					// The fields are filled only when the member has at least one element.
					// Otherwise they are cleared.
					if (firstElement != null && lastElement != null)
					{
						List<IElement1D> list = members.SelectMany((IMember1D m) => m.Elements1D).ToList();
						// Lists every element of all members, joined with commas.
						elements1D = list.AsElementList(",");
						IPoint3D point3D = firstElement?.Segment?.StartPoint;
						// The begin node comes from the start point of the first element's segment
						// and the end node from the end point of the last element's segment.
						beginNode = DataModelExtensions.GetNodeAndLocalizationInfo(point3D as IModelItem, PointDetails.Localization);
						IPoint3D point3D2 = lastElement?.Segment?.EndPoint;
						endNode = DataModelExtensions.GetNodeAndLocalizationInfo(point3D2 as IModelItem, PointDetails.Localization);
						length = designMember.Wrap().LengthAxis;
						crossSectionBegin = firstElement.CrossSectionBegin;
						crossSectionEnd = lastElement.CrossSectionEnd;
						// The material shown is that of the first basic component of the begin
						// cross-section, or "N/A" when there is no component or material.
						CrossSection.ICssComponent cssComponent = crossSectionBegin.GetBasicCssComponent().FirstOrDefault();
						IMaterial material = cssComponent?.GetMaterial();
						crossSectionBeginMaterial = material?.Name ?? "N/A";
						// Rotation and both eccentricities are taken from the first element only.
						rotation = firstElement.RotationAngleBeg;
						eccentricityY = firstElement.EccentY;
						eccentricityZ = firstElement.EccentZ;
						dm_as_am = new List<(IDesignMember, ConnectedMemberType, ISubStructure, bool)>();
						dm_as_rm = new List<(IDesignMember, ConnectedMemberType, ISubStructure, bool)>();
						if (projectState.GetContainer<CheckBotModel>().TryGetContainer<ISubStructure>(out IContainer<ISubStructure> data))
						{
							for (int i = 0; i < data.Count; i++)
							{
								ISubStructure substructure = data.ElementAt(i);
								IEnumerable<IDesignMember> first = from m in substructure.GetDesignMembersInSubStructure()
																   select m.DesignMember;
								IEnumerable<IDesignMember> second = from m in substructure.GetResultDesignMembersInSubStructure()
																	select m.DesignMember;
								// A substructure can add entries to both lists when the member is
								// both an analytical-model and a result member of it.
								if (first.Contains(designMember))
								{
									dm_as_am.Add((designMember, ConnectedMemberType.AnalyticalModel, substructure, false));
								}
								if (second.Contains(designMember))
								{
									dm_as_rm.Add((designMember, ConnectedMemberType.Results, substructure, false));
								}
							}
						}
					}
					else
					{
						elements1D = null;
						beginNode = null;
						endNode = null;
						length = 0;
						crossSectionBegin = null;
						crossSectionEnd = null;
						crossSectionBeginMaterial = null;
						rotation = 0;
						eccentricityY = 0;
						eccentricityZ = 0;
						dm_as_am = new List<(IDesignMember, ConnectedMemberType, ISubStructure, bool)>();
						dm_as_rm = new List<(IDesignMember, ConnectedMemberType, ISubStructure, bool)>();
					}
					// The combo's choices are refreshed from the current cross-section container
					// only when the same member was selected again and the grid item exists.
					if (isSameDesignMember && cssItem != null)
					{
						UpdateCssItemsSource(projectState?.GetContainer<CheckBotModel>().GetContainer<CrossSection.ICrossSection>().Items);
					}
					UpdateEditor();
					UpdateVisibility();
				}
			}
			catch (Exception innerException)
			{
				ideaLogger.Error("Solver error!", innerException);
				// The error is logged and this observer's subscription stays active.
			}
		}
	}
}
