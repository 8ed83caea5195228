/*
 * Binds the 3D content view to the Redux store, in both directions. The constructor subscribes to
 * the store, and only changes to the selected items reach OnStateChanged, which copies the current
 * rendering mode into the view. Going the other way, setting RenderingMode or SelectedEntity reads
 * current state, builds a new value and dispatches it as an action.
 */
using CI.DataModel;
using GALVENO.UI;
using GALVENO.UI.Common.Mvvm;
using GALVENO.UI.Common.Mvvm.BaseHandler;
using GALVENO.UI.Displayable;
using SyneLin.ConnectionPresenter;
using SyneLin.OpenModel.Connection;
using SyneLin.UI.Services;
using PrideZa.Translation;
using PrideZa.EyeshotTools;
using PrideZa.EyeshotTools.Commands;
using PrideZa.EyeshotTools.Joints;
using PrideZa.EyeshotTools.Results;
using PrideZa.EyeshotTools.Selection;
using PrideZa.EyeshotTools.Services;
using PrideZa.SyneLinViewManager;
using PrideZa.Store;
using PrideZa.Store.Actions;
using PrideZa.Store.Presentation;
using PrideZa.Store.Selections;
using PrideZa.Store.Services;
using PrideZa.Store.States;
using PellaVel;
using Prism.Interactivity.InteractionRequest;
using Prism.Services.Dialogs;
using Redux;
using System;
using System.Collections.Immutable;
using System.Linq;
using System.Reactive.Linq;

// ReSharper disable InconsistentNaming

namespace PrideZa.ViewModels
{
	public sealed class ContentViewModel : ReduxViewModelBase<State>
	{
		#region Private Fields

		private readonly IBimService bimService;
		private string myFloatingTooltip = string.Empty;

		private object mySelectedEntity;
		private RenderingMode renderingMode;

		#endregion Private Fields

		#region Public Constructors

		public ContentViewModel(
			IStore<State> store,
			IEntityInfoService infoService,
			IBimService bimService) :
			base(store)
		{
			// DistinctUntilChanged compares the selected-items value, so state changes that leave
			// the selection alone do not reach OnStateChanged.
			store
				.DistinctUntilChanged(state => state.Selection.SelectedItems)
				.Subscribe(OnStateChanged);

			EntityInfoService = infoService;
			this.bimService = bimService;
		}

		#endregion Public Constructors

		#region Public Properties

		public IEntityInfoService EntityInfoService { get; }
		public string FloatingTooltip { get => myFloatingTooltip; set => SetProperty(ref myFloatingTooltip, value); }

		public RenderingMode RenderingMode
		{
			get => renderingMode;
			set { SetProperty(ref renderingMode, value, OnSetupChanged); }
		}

		/// <summary>
		/// OnSelectedEntityChanged runs after every set, even when SetProperty sees the same value,
		/// so setting the same entity again dispatches another Select.
		/// </summary>
		public object SelectedEntity { set { SetProperty(ref mySelectedEntity, value); OnSelectedEntityChanged(); } }
		public ISelectionPriority SelectionPriority =>

			new ComposedHitSelectionPriority(new[] { typeof(StructureNodeVM) }, 10);

		#endregion Public Properties

		#region Private Methods

		/// <summary>
		/// An object that is not an IModelItem becomes SelectedItem.None, which is still dispatched
		/// inside a one-item list.
		/// </summary>
		private static SelectedItem GetSelectedItem(object item) =>
			item is IModelItem modelItem ?
				new SelectedItem(modelItem.Id, item, string.Empty) : SelectedItem.None;

		private static ImmutableList<SelectedItem> GetSelectedItems(object item) =>
			ImmutableList.Create(GetSelectedItem(item));

		private void OnSelectedEntityChanged()
		{
			// A null entity is ignored, so clearing the view's selection does not clear the
			// store's selection.
			if (mySelectedEntity != null)
			{
				var items = GetSelectedItems(mySelectedEntity);
				var state = store.GetState();
				store.Dispatch(new SelectionAction.Select(items, bimService, state.Model));
			}
		}

		private void OnSetupChanged()
		{
			var state = store.GetState();
			// Both setups are cloned so the objects held in store state are not mutated; only the
			// drawing setup's rendering mode changes, and the results setup is passed back as it
			// was read.
			var setupState = state.Presentation.DrawingSetup.Clone();
			var resultsDrawingSetup = state.Presentation.ResultsDrawingSetup.Clone();
			setupState.RenderingMode = RenderingMode;
			_ = store.Dispatch(
				new DrawingSetupAction.Update(
					new DrawingSetupAction.DrawingSetupUpdateMessage(
						setupState),
					resultsDrawingSetup));
		}

		private void OnStateChanged(State state)
		{
			var drawingSetup = state.Presentation.DrawingSetup;

			// Sets the backing field rather than going through the RenderingMode setter, so
			// OnSetupChanged does not run and the incoming value is not dispatched back to the
			// store.
			SetProperty(ref renderingMode, drawingSetup.RenderingMode, "RenderingMode");
		}

		#endregion Private Methods
	}
}
