/*
 * Bridges the Redux store and the view for rendering mode, result display settings and selection.
 * A filtered store subscription copies the drawing setup, the results drawing setup and the
 * selected item into local fields. When the view sets RenderingMode or SelectedEntity, the change
 * is sent back to the store as an action. The local fields are filled from the store without
 * calling the property setters, so a state update is never dispatched back to the store.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using GALVENO.UI;
using GALVENO.UI.Services.Concrete.Results;
using Prism.Mvvm;
using Prism.Services.Dialogs;
using CheckResultInx = GALVENO.UI.Services.Concrete.Results.CheckResultInx;
using SyneLin.Connections.Model;
using SyneLin.OpenModel.Connection;
using PrideZa.Diagnostics;
using PrideZa.EyeshotTools.Entities.Connection;
using PrideZa.EyeshotTools.Entities.Model;
using PrideZa.EyeshotTools.Selection;
using PrideZa.EyeshotTools.Services;
using PrideZa.SMemberStore;
using PrideZa.SMemberStore.Actions.Display;
using PrideZa.SMemberStore.Selectors;
using PrideZa.SMemberStore.States;
using RenderingMode = PrideZa.SMemberStore.States.RenderingMode;
using PrideZa.Structure;
using PrideZa.Structure.Presentation;
using Redux;

namespace PrideZa.SMember.ViewModels
{
    internal sealed class ContentViewModel : ReduxViewModelBase
    {
        private object mySelectedEntity;
        private string myFloatingTooltip = string.Empty;
        private RenderingMode renderingMode;

        private ResultsType resultType;

        private ConcreteDrawingSettings concreteDrawingSettings;

        /// <summary>
        /// The base class gets no dialog service; a null is passed explicitly.
        /// </summary>
        public ContentViewModel(
            IStore<SMemberState> store,
            IEntityInfoService infoService)
            : base(
                store, (IDialogService)null)
        {
            // The anonymous key compares the three parts member by member, so unrelated state
            // changes do not reach OnStateChanged.
            store
                .DistinctUntilChanged(
                    state => new
                    {
                        state.AppStateNotPersistent.DrawingSetup,
                        state.AppStateNotPersistent.ResultsDrawingSetup,
                        state.AppStateNotPersistent.SelectedItem
                    })
                .Subscribe(
                    state =>
                    {
                        OnStateChanged(
                            state.AppStateNotPersistent);
                    });

            EntityInfoService = infoService;
        }

        public IEntityInfoService EntityInfoService { get; }

        public string FloatingTooltip
        {
            get => myFloatingTooltip;
            set => SetProperty(ref myFloatingTooltip, value);
        }

        public object SelectedEntity
        {
            // There is no getter; the callback runs only when the new value differs from the
            // stored one.
            set => SetProperty(ref mySelectedEntity, value, OnSelectedEntityChanged);
        }

        public RenderingMode RenderingMode
        {
            get => renderingMode;
            set
            {
                // Switching into any mode other than TwoDimension, from a different mode, puts the
                // results display back to strain ratio with absolute maximum check results shown
                // as depth only, before the change is dispatched. Switching to TwoDimension keeps
                // the current results settings.
                if (value != RenderingMode.TwoDimension && value != renderingMode)
                {
                    resultType = ResultsType.ShowStrainRatio;

                    // This writes to the settings taken from the last state update, so
                    // OnStateChanged must have run at least once before this point.
                    concreteDrawingSettings.CheckResult =
                        CheckResultInx.OwnerCsAbsMax;

                    concreteDrawingSettings.Type =
                        ConcretePresentationValueType.ShowOnlyDepth;
                }

                // The setup is dispatched only when the value actually changes; setting the
                // current mode again resets nothing.
                SetProperty(
                    ref renderingMode,
                    value,
                    OnSetupChanged);
            }
        }

        public ISelectionPriority SelectionPriority
        {
            // A new priority object is built on each read. The list order puts stirrups first,
            // then single bars, then bar groups, and 10 is passed with it.
            get
            {
                var selectionPriority = new List<Type>();

                selectionPriority.Add(typeof(RebarStirrup));
                selectionPriority.Add(typeof(RebarSingle));
                selectionPriority.Add(typeof(RebarGroup));

                return new SelectionPriority(selectionPriority, 10);
            }
        }

        /// <summary>
        /// Both setups are cloned from the current state before they are changed, so the state
        /// itself is not modified. Only the fields that this view model owns are copied into the
        /// clones.
        /// </summary>
        private void OnSetupChanged()
        {
            var applicationState = this.store.GetState();
            var drawingSetup = applicationState.AppStateNotPersistent.DrawingSetup.Clone();
            var resultsDrawingSetup = applicationState.AppStateNotPersistent.ResultsDrawingSetup.Clone();
            drawingSetup.RenderingMode = RenderingMode;
            resultsDrawingSetup.ResultsType = resultType;
            resultsDrawingSetup.ConcreteDrawingSettings = concreteDrawingSettings;
            // The drawing setup is turned into a snapshot and the results setup is frozen before
            // they are dispatched together in one rendering action.
            this.store.Dispatch(
                ActionCreator.RenderingAction(
                    drawingSetup.ToSnapshot().Freeze(),
                    resultsDrawingSetup.Freeze()));
        }

        private void OnStateChanged(AppStateNotPersistent applicationState)
        {
            var drawingSetup = applicationState.DrawingSetup;
            // The field is set directly, with the notification raised for RenderingMode. Going
            // through the property setter would run OnSetupChanged and dispatch the state back to
            // the store.
            SetProperty(ref renderingMode, drawingSetup.RenderingMode, nameof(RenderingMode));

            // The field is assigned directly so that OnSelectedEntityChanged does not run and
            // dispatch a selection update for a selection that came from the store.
            mySelectedEntity = applicationState.SelectedItem;

            resultType = applicationState.ResultsDrawingSetup.ResultsType;

            concreteDrawingSettings = applicationState.ResultsDrawingSetup.ConcreteDrawingSettings;
        }

        private void OnSelectedEntityChanged()
        {
            // The view's raw entity is resolved to a selected item against the current state. If
            // the result has the type Nothing, no update is dispatched, so the store's selection
            // is kept.
            var selectedItem = SelectedItemSelectors.GetSelectedItem(this.store.GetState(), mySelectedEntity);
            if (selectedItem.Type != SelectedItemType.Nothing)
            {
                this.store.Dispatch(ActionCreator.SelectionUpdate(selectedItem));
            }
        }
    }
}
