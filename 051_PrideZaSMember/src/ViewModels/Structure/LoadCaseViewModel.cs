/*
 * Shows the selected structure load case in a property grid and turns user edits into store
 * actions. A store subscription watches the selection and the load-case dictionary. When the
 * selected object is a load case, it replaces the model, syncs the line-load and point-load child
 * view-model collections, and raises notifications for Name, Description and CheckType. Edits
 * never write to the model directly: a CheckType change dispatches LoadCasePropertyChanged, and
 * the copy, delete and add commands dispatch actions built from the current state. Name,
 * Description, OnCheckTypeChanged and the commands read model, so a load case must first arrive
 * through the subscription.
 */
using SyneLin.Common;
using SyneLin.WsLibCssService;
using CI.DataModel;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Loading.Types;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common.Controls;
using PrideZa.SMember.UI;
using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.States;
using Prism.Commands;
using Prism.Events;
using Prism.Services.Dialogs;
using Redux;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Linq;
using System.Windows.Input;
using PrideZa.Diagnostics;
using PrideZa.SMemberStore;

namespace PrideZa.SMember.ViewModels.Structure
{
	internal sealed class LoadCaseViewModel : ReduxPropertyGridViewModelBase
	{
		private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("smember.viewmodels.loadcase", default(LoggerCreationOptions));

		private readonly IUnitsProvider units;

		private IStructureLoadCase model;

		/// <summary>
		/// Holds the model list last passed to RefreshCollection, which is used as the previous
		/// list on the next update. It is set to null when a different load case is selected.
		/// </summary>
		private IList<ILoadOnLine> myLoadsOnLine;

		private IList<IPointLoadOnLine> myPointLoadsOnLine;

		public LoadCaseViewModel(IStore<SMemberState> store, IUnitsProvider units, IDialogService ds, IEventAggregator eventAggregator) : base(store, units, eventAggregator, ds)
		{
			this.LoadsOnLine = new ObservableCollection<LoadOnLineViewModel>();
			this.PointLoadsOnLine = new ObservableCollection<PointLoadOnLineViewModel>();
			this.units = units;
			this.CopyCommand = new DelegateCommand(new Action(this.OnCopy));
			this.DeleteCommand = new DelegateCommand(new Action(this.OnDelete));
			this.AddLineLoadCommand = new DelegateCommand(new Action(this.OnAddLineLoad));
			// Forwards to the selected child's own command. CanExecute is false while nothing is
			// selected and is re-evaluated whenever SelectedLoadOnLine changes, through
			// ObservesProperty.
			this.CopyLineLoadCommand = new DelegateCommand(
				() => this.SelectedLoadOnLine.CopyCommand.Execute(null),
				() => this.SelectedLoadOnLine != null).ObservesProperty(() => this.SelectedLoadOnLine);
			this.DeleteLineLoadCommand = new DelegateCommand(
				() => this.SelectedLoadOnLine.DeleteCommand.Execute(null),
				() => this.SelectedLoadOnLine != null).ObservesProperty(() => this.SelectedLoadOnLine);
			// Read once at construction; later state changes do not update it.
			SMemberState state = store.GetState();
			this.AppViewProfile = state.App.AppViewProfile;
		}

		public ICommand AddLineLoadCommand { get; }

		public ICommand CopyLineLoadCommand { get; }

		public ICommand DeleteLineLoadCommand { get; }

		public ICommand CopyCommand { get; }

		public ICommand DeleteCommand { get; }

		public string Description
		{
			get
			{
				return this.model.Description;
			}
		}

		public MaterialType AppViewProfile { get; }

		private LoadCaseCheckType checkType;

		public LoadCaseCheckType CheckType
		{
			get
			{
				return this.checkType;
			}
			set
			{
				base.SetProperty<LoadCaseCheckType>(ref this.checkType, value, new Action(this.OnCheckTypeChanged), null);
			}
		}

		public ObservableCollection<LoadOnLineViewModel> LoadsOnLine { get; }

		public string Name
		{
			get
			{
				return this.model.Name;
			}
		}

		public ObservableCollection<PointLoadOnLineViewModel> PointLoadsOnLine { get; }

		private LoadOnLineViewModel selectedLoadOnLine;

		public LoadOnLineViewModel SelectedLoadOnLine
		{
			get
			{
				return this.selectedLoadOnLine;
			}
			set
			{
				bool flag = base.SetProperty<LoadOnLineViewModel>(ref this.selectedLoadOnLine, value, "SelectedLoadOnLine");
			}
		}

		private void OnCheckTypeChanged()
		{
			// The new Type is set on a copy, not on this.model, and the copy is dispatched with
			// the original load case Id.
			IStructureLoadCase structureLoadCase = ModelItemHelper.CreateShallowCopy<IStructureLoadCase>(this.model);
			structureLoadCase.Type = this.CheckType;
			IAction action = this.store.Dispatch(new LoadCasePropertyChanged(structureLoadCase, this.model.Id));
		}

		internal void UpdatePointLoadsOnLine()
		{
			// The query is deferred. Any() enumerates only up to the first changed item, and each
			// later enumeration of the dispatched sequence runs the Where and the UpdateModel
			// Select again.
			IEnumerable<IPointLoadOnLine> enumerable = this.PointLoadsOnLine
				.Where(l => l.HasChanged)
				.Select(l =>
				{
					l.UpdateModel();
					return l.Model;
				});
			// Nothing is dispatched when no point load reports HasChanged.
			bool flag = enumerable.Any<IPointLoadOnLine>();
			if (flag)
			{
				IAction action = this.store.Dispatch(new PointLoadsOnLineChanged(enumerable, this.model.Id));
			}
		}

		#region Redux

		protected override IDisposable SubsribeStoreChangesInternal(IStore<SMemberState> store)
		{
			// The anonymous key is compared member by member with Equals. The handler therefore
			// runs only when the selected item or the load-case dictionary differs from the
			// previous state.
			return store.DistinctUntilChanged((SMemberState state) => new
			{
				SelectedItem = state.App?.Selected(),
				LoadCase = state.InputModel?.Storage?.GetItemDictionary<IStructureLoadCase>()
			}).Subscribe((SMemberState state) =>
			{
				try
				{
					// Reads SelectedObject rather than the key's SelectedItem. A selection that is
					// not a load case is ignored, and the previous model stays in place.
					object obj = state.SelectedObject;
					IStructureLoadCase lc = obj as IStructureLoadCase;
					bool hasLoadCase = lc != null;
					if (hasLoadCase)
					{
						bool updateModel;
						// True when the same load case arrives again after an edit. In that case
						// the existing child view models are reconciled against the previous lists
						// instead of being rebuilt from null.
						updateModel = this.model != null && this.model.Id == lc.Id;
						this.model = lc;
						// Assigns the field, not the property, so the setter's OnCheckTypeChanged
						// does not dispatch the store's own value back to the store.
						this.checkType = lc.Type;
						if (!updateModel)
						{
							this.myLoadsOnLine = null;
							this.myPointLoadsOnLine = null;
						}

						// Arguments are the previous list, the new list, the bound collection, a
						// factory for new children, and an updater that passes the new model to a
						// kept child through SetModel.
						int lineLoadsRefreshed = ReduxViewModelBase.RefreshCollection<ILoadOnLine, LoadOnLineViewModel>(this.myLoadsOnLine, lc.LoadsOnLine, this.LoadsOnLine, (ILoadOnLine l) => new LoadOnLineViewModel(l, lc.Id, store, this.dialogService), delegate(LoadOnLineViewModel vm, ILoadOnLine m)
							{
								vm.SetModel(m);
							});
						// Stored after the refresh so that the next update compares against this
						// list.
						this.myLoadsOnLine = lc.LoadsOnLine;
						int pointLoadsRefreshed = ReduxViewModelBase.RefreshCollection<IPointLoadOnLine, PointLoadOnLineViewModel>(this.myPointLoadsOnLine, lc.PointLoadsOnLine, this.PointLoadsOnLine, (IPointLoadOnLine l) => new PointLoadOnLineViewModel(l, lc.Id, store, this.dialogService), delegate(PointLoadOnLineViewModel vm, IPointLoadOnLine m)
							{
								vm.SetModel(m);
							});
						this.myPointLoadsOnLine = lc.PointLoadsOnLine;
						this.RaisePropertyChanged(nameof(this.Name));
						this.RaisePropertyChanged(nameof(this.Description));
						this.RaisePropertyChanged(nameof(this.CheckType));
					}
				}
				catch (Exception ex)
				{
					LoadCaseViewModel.ideaLogger.Error("LoadCaseViewModel - StateChanged", ex, null);
				}
			});
		}

		#endregion

		private void OnAddLineLoad()
		{
			SMemberState state = this.store.GetState();
			// New line loads always go to the first design member. ElementAt(0) throws when the
			// sub-structure has no design members.
			IDesignMemberInSubStructure member = state.InputModel.Structure.SubStructure.DesignMembers.ElementAt(0);
			IAction action = this.store.Dispatch(new AddLoadOnLineAction(this.model.Id, member.Id, state.Project.Settings.Loading.DefaultLineLoad));
		}

		private void OnCopy()
		{
			SMemberState state = this.store.GetState();
			// The copy action works out its actions and NewId from the current load cases and
			// storage. They are dispatched in one CompositeAction together with selecting the new
			// copy.
			CopyLoadCaseAction copyAction = new CopyLoadCaseAction(this.model.Id, state.InputModel.Structure.Loading.LoadCases, state.InputModel.Storage, new ModelChangeTracker());
			this.store.Dispatch(new CompositeAction(copyAction.Actions, new SelectItemAction(new SelectedItem(copyAction.NewId, SelectedItemType.LoadCase, -1))));
		}

		private void OnDelete()
		{
			SMemberState state = this.store.GetState();
			// Only deletion is dispatched here; the selection is not changed by this method.
			this.store.Dispatch(new DeleteLoadCaseAction(this.model.Id, state.InputModel.Structure.Loading.LoadCases, state.InputModel.Storage, new ModelChangeTracker()));
		}

		/// <inheritdoc />
		protected override void BuildProperties()
		{
			// No properties are built before the subscription has supplied a load case.
			if (this.model == null)
			{
				return;
			}
			this.PropertiesContainer.AddItem<LoadCaseViewModel>(() => this.CheckType, "Common", null, null);
			// The drop-down offers these six check types in this order, each labelled with its
			// EnumDescription.
			List<ListItemData> load_blocks = new List<ListItemData>();
			load_blocks.Add(new ListItemData(LoadCaseCheckType.CriticalCheck, LoadCaseCheckType.CriticalCheck.EnumDescription()));
			load_blocks.Add(new ListItemData(LoadCaseCheckType.ULS, LoadCaseCheckType.ULS.EnumDescription()));
			load_blocks.Add(new ListItemData(LoadCaseCheckType.FatigueCheck, LoadCaseCheckType.FatigueCheck.EnumDescription()));
			load_blocks.Add(new ListItemData(LoadCaseCheckType.SLS, LoadCaseCheckType.SLS.EnumDescription()));
			load_blocks.Add(new ListItemData(LoadCaseCheckType.ALS, LoadCaseCheckType.ALS.EnumDescription()));
			load_blocks.Add(new ListItemData(LoadCaseCheckType.Fire, LoadCaseCheckType.Fire.EnumDescription()));
			List<ListItemData> itemsSource = load_blocks;
			this.PropertiesContainer.SetPropertyDescripton<LoadCaseCheckType>(() => this.CheckType, "Check Type", "Common", null, itemsSource, null, null, false, null);
		}
	}
}
