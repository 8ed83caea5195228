/*
 * Shows one stirrup group of a reinforced design member in a property grid and turns edits into
 * store actions. A store subscription copies the selected stirrup group into the backing fields
 * and raises change notifications. User edits to Distances, Shear or Torsion go through the
 * property setters, whose callbacks dispatch actions. The copy and delete commands act on the same
 * cached model. A 2D detail drawing of the group is rebuilt on every matching store update.
 */
using CI.Common.CheckMember;
using CI.ControlLibraryWpf;
using CI.ControlLibraryWpf.Controls;
using static CI.ControlLibraryWpf.SceneControl2D;
using CI.ControlLibraryWpf.WpfPresenterScene2D;
using CI.Geometry3D;
using CI.SceneDrw2D;
using CI.ServiceTypes.Geometry2D;
using GALVENO.Services.Common;
using CI.ServicesPresentTypes.Reinforcement;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common.Mvvm;
using SyneLin.Common;
using SyneLin.Common.PlugIn;
using SyneLin.Controls.PropertyGrid;
using PrideZa.Diagnostics;
using PrideZa.Store.Model;
using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.States;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Services.Dialogs;
using Redux;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Reactive.Linq;
using System.Windows.Input;
using PrideZa.SMember.Properties;

namespace PrideZa.SMember.ViewModels.Structure.Reinforcement
{
	internal sealed partial class StirrupsViewModel : ReduxPropertyGridViewModelBase
	{
		private readonly IUnitsProvider units;

		private string distances;

		private bool shear;

		private bool torsion;

		/// <summary>
		/// The stirrup group now on display, taken from the store's selection; the commands,
		/// callbacks and drawing all read it, so it must be set by a store update before they run.
		/// </summary>
		private IRebarStirrupGroup model;

		private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger(Page.UpdateDirectory(26436), default(LoggerCreationOptions));

		private Drawing2DControl myDetailDrawing;

		public ICommand CopyCommand { get; }

		public ICommand DeleteCommand { get; }

		public string Name { get; set; }

		public string ItemType { get; set; }

		public string Distances
		{
			get
			{
				return distances;
			}
			set
			{
				// Only assignments through this setter run OnDistanceChanged; the store
				// subscription writes the field directly, so loading a group does not dispatch an
				// action back into the store.
				SetProperty(ref distances, value, OnDistanceChanged, Page.UpdateDirectory(26313));
			}
		}

		public bool Shear
		{
			get
			{
				return shear;
			}
			set
			{
				// Routes through OnPropertiesChanged, which sends both flags together, so changing
				// one also resends the current value of the other.
				SetProperty(ref shear, value, new Action(OnPropertiesChanged), Page.UpdateDirectory(26332));
			}
		}

		public bool Torsion
		{
			get
			{
				return torsion;
			}
			set
			{
				SetProperty(ref torsion, value, new Action(OnPropertiesChanged), Page.UpdateDirectory(26343));
			}
		}

		public double MemberLength { get; set; }

		public string MaterialName { get; set; }

		public double Diameter { get; set; }

		public Drawing2DControl MyDetailDrawing
		{
			get
			{
				return myDetailDrawing;
			}
			set
			{
				SetProperty(ref myDetailDrawing, value, Page.UpdateDirectory(23196));
			}
		}

		public StirrupsViewModel(IStore<SMemberState> store, IUnitsProvider units, IDialogService ds, IEventAggregator eventAggregator)
			: base(store, units, eventAggregator, ds)
		{
			this.units = units;
			Initialize();
			CopyCommand = new DelegateCommand(OnCopy);
			DeleteCommand = new DelegateCommand(OnDelete);
		}

		protected override void BuildProperties()
		{
			if (!CanBuildProperties())
			{
				return;
			}
			// Member length is added with the length unit data, so it is shown in the current
			// length unit.
			IUnitData unitData = IdeaUnitConverter.Units.GetUnitData(TypeUnit.Length);
			AddCategory(Page.UpdateDirectory(22672), Resources.StirrupsCategory, null);
			AddStringItem(Page.UpdateDirectory(22672), Page.UpdateDirectory(26153), Resources.NameLabel, null, null, true, null);
			AddDoubleItem(Page.UpdateDirectory(22672), Page.UpdateDirectory(26358), Resources.MemberLengthLabel, null, unitData, null, true, null);
			// The distances row takes the model's IsReadOnly flag, so this needs model to be set
			// already.
			AddStringItem(Page.UpdateDirectory(22672), Page.UpdateDirectory(26313), Resources.DistancesLabel + Page.UpdateDirectory(26232), null, null, model.IsReadOnly, null);
			AddBoolItem(Page.UpdateDirectory(22672), Page.UpdateDirectory(26332), Resources.ShearLabel, null, null, false, null);
			AddBoolItem(Page.UpdateDirectory(22672), Page.UpdateDirectory(26343), Resources.TorsionLabel, null, null, false, null);
		}

		private void OnDelete()
		{
			SMemberState state = store.State;
			int designMemberId = state.AppState.SelectedID.ID;
			IReinforcedDesignMember rdm = state.GetReinforcedDesignMember(designMemberId);
			// The next selection is worked out from the state before the removal, while the
			// deleted group is still in the member's collections.
			SelectedItem nextSelectedItem = GetNextSelectedItem(rdm, designMemberId);
			// Removal and reselection are dispatched as one composite action, and only the removal
			// is wrapped as undoable.
			store.Dispatch(new CompositeAction(new UndoableAction(new RemoveRebarGroupAction(model, designMemberId)), new SelectItemAction(nextSelectedItem)));
		}

		private SelectedItem GetNextSelectedItem(IReinforcedDesignMember rdm, int designMemberId)
		{
			// With fewer than two groups in total, the deleted group is the last one, so the
			// design member itself becomes selected; e.g. one stirrup group and no rebar groups
			// gives a count of 1.
			if (rdm.RebarGroups.Count + rdm.InnerClosedStirrups.Count < 2)
			{
				return new SelectedItem(designMemberId, SelectedItemType.DesignMember, -1);
			}

			int next = -1;
			var type = SelectedItemType.Stirrups;
			// Finds the deleted group's position among the inner closed stirrups and takes the one
			// after it, or the one before if it is last; e.g. keys 3, 5, 8 with 8 deleted gives 5.
			for (int i = 0; i < rdm.InnerClosedStirrups.Count; i++)
			{
				KeyValuePair<int, IRebarStirrupGroup> item = ((IEnumerable<KeyValuePair<int, IRebarStirrupGroup>>)rdm.InnerClosedStirrups).ElementAt(i);
				int key = item.Key;
				if (key == model.ID)
				{
					if (i + 1 < rdm.InnerClosedStirrups.Count)
					{
						KeyValuePair<int, IRebarStirrupGroup> item2 = ((IEnumerable<KeyValuePair<int, IRebarStirrupGroup>>)rdm.InnerClosedStirrups).ElementAt(i + 1);
						next = item2.Key;
					}
					else if (i - 1 >= 0)
					{
						KeyValuePair<int, IRebarStirrupGroup> item2 = ((IEnumerable<KeyValuePair<int, IRebarStirrupGroup>>)rdm.InnerClosedStirrups).ElementAt(i - 1);
						next = item2.Key;
					}
				}
			}
			// When no neighbouring stirrup group was found, selection falls back to the first
			// plain rebar group.
			if (next == -1)
			{
				KeyValuePair<int, IRebarSingleGroup> item3 = Enumerable.First((IEnumerable<KeyValuePair<int, IRebarSingleGroup>>)rdm.RebarGroups);
				next = item3.Key;
				type = SelectedItemType.RebarGroup;
			}
			return new SelectedItem(next, type, designMemberId);
		}

		private void OnDistanceChanged()
		{
			// A null result means the text did not parse, and nothing is dispatched; the
			// validation rule below reports the bad input separately.
			IList<IRebarStirrupPattern> list = ParserXml.StringToPatterns(Distances, MemberLength);
			if (list != null)
			{
				int designMemberId = store.State.AppState.SelectedID.ID;
				// Both the parsed patterns and the raw text are sent, so the store can keep the
				// layout string as the user typed it.
				store.Dispatch(new ChangeStirrupsDistanceAction(list, Distances, model.ID, designMemberId));
			}
		}

		private void OnPropertiesChanged()
		{
			int designMemberId = store.State.AppState.SelectedID.ID;
			// A clone is edited, so the cached model is left unchanged until the store sends the
			// updated group back.
			IRebarStirrupGroup rebarStirrupGroup = model.Clone() as IRebarStirrupGroup;
			rebarStirrupGroup.ConfigurationSettings.Shear = shear;
			rebarStirrupGroup.ConfigurationSettings.Torsion = torsion;
			IAction action = store.Dispatch(new UpdateRebarGroupAction(rebarStirrupGroup, designMemberId));
		}

		protected override void CreateValidationRules()
		{
			base.CreateValidationRules();
			// Uses the same parser as OnDistanceChanged, so text that fails validation is also
			// text that dispatches nothing.
			Validator.AddRule<string>(Page.UpdateDirectory(26313), (string value) => ParserXml.TryParsePatterns(value), delegate
			{
				AddValidationResult(Page.UpdateDirectory(26375), null);
			});
		}

		internal override void UpdateVisibility()
		{
		}

		private Drawing2DControl GetDrawingControl()
		{
			Scene2D scene = null;
			// A new control is built on each call, with coordinate display and toolbar turned off.
			Drawing2DControl drawing2DControl = new Drawing2DControl();
			drawing2DControl.Addin.CoordShape = StatusCoordShape.None;
			drawing2DControl.Addin.ToolbarAction = ToolbarAction.None;
			// The scene is fetched once here and captured, so the SetScene callback always hands
			// back this same scene.
			scene = DataManager.GetScene(store, model.DesignMemberId, model.ID, true, -1);
			drawing2DControl.SetScene(delegate (Action<Scene2D> action)
			{
				action(scene);
			}, FlagAlignment.None);
			return drawing2DControl;
		}

		protected override IDisposable SubsribeStoreChangesInternal(IStore<SMemberState> store)
		{
			// Anonymous objects compare by their members' Equals, so the handler runs only when
			// the selection or the design-member collection differs from the previous state.
			return Observable.DistinctUntilChanged(store, (SMemberState state) => new { SelectedID = state.AppState?.SelectedID, DesignMembers = state.InputModel?.Storage?.DesignMembers }).Subscribe(delegate (SMemberState state)
			{
				try
				{
					SelectedItem selectedItem = state.AppState?.SelectedID;
					if (selectedItem != null)
					{
						int designMemberId = selectedItem.ID;
						if (state.InputModel.Storage.Members.TryGetValue(designMemberId, out IDesignMember item) && item != null)
						{
							DesignMemberWrapper dmData = item.GetDmData();
							// Member length is refreshed for whichever member is selected, even
							// when the selection is not a stirrup group.
							MemberLength = dmData.Length;
						}
					}
					if (state.GetSelectedObject() is IRebarStirrupGroup rebarStirrupGroup)
					{
						Name = rebarStirrupGroup.Name;
						ItemType = Resources.StirrupsItemType;
						bool flag = default;
						if (model != null)
						{
							// flag is true only when the same stirrup group was already shown,
							// which chooses between UpdateBarTimesGraph and a full UpdateBarsData.
							flag = model.ID == rebarStirrupGroup.ID;
						}
						model = rebarStirrupGroup;
						// Default length for the layout text, e.g. a first setting value of 2.5
						// gives 2500.
						double memberLength = rebarStirrupGroup.ConfigurationSettings.SettingHolders[0].Value * 1000.0;
						// A stored LineLayout takes priority; the formatted default is used only
						// when it is null.
						distances = rebarStirrupGroup.LineLayout ?? string.Format(Page.UpdateDirectory(26410), memberLength);
						// Fields are written directly so the setters' dispatch callbacks stay
						// silent; the RaisePropertyChanged calls below then tell the view.
						shear = rebarStirrupGroup.ConfigurationSettings.Shear;
						torsion = rebarStirrupGroup.ConfigurationSettings.Torsion;
						MaterialName = model.ConfigurationSettings.Material.Name;
						Diameter = model.ConfigurationSettings.Diameter;
						MyDetailDrawing = GetDrawingControl();
						if (!flag)
						{
							UpdateBarsData();
						}
						else
						{
							UpdateBarTimesGraph();
						}
						UpdateVisibility();
						RaisePropertyChanged(Page.UpdateDirectory(4134));
						RaisePropertyChanged(Page.UpdateDirectory(26419));
						RaisePropertyChanged(Page.UpdateDirectory(26358));
						RaisePropertyChanged(Page.UpdateDirectory(26332));
						RaisePropertyChanged(Page.UpdateDirectory(26343));
						RaisePropertyChanged(Page.UpdateDirectory(26313));
					}
				}
				catch (Exception ex)
				{
					// Exceptions are logged inside the callback and not thrown out of the
					// observer, so the subscription keeps handling later states.
					ideaLogger.LogError(Page.UpdateDirectory(21546), ex, null);
				}
			});
		}
	}
}
