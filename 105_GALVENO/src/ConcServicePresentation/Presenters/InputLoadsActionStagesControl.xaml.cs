/*
 * Code-behind for a WPF panel that decides which load-input sub-controls are shown and which of
 * them receive a DataContext, all based on settings of an InputLoadsActionStagesControlVM. Each
 * DataContext change runs one handler that recomputes every visibility, child DataContext, enabled
 * state, status message and tendon warning from the view model. Child controls that raise
 * LoadsChanged, and combo box selection changes between two items, set the DataContext to null and
 * then back to the same object. That fires the handler twice: once to clear the children, once to
 * rebuild everything from the view model's current state.
 */
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Services.NonConformity.Concrete.Ec2;
using GALVENO.UI.Common;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.ConcServicePresentation.Presenters
{
	public partial class InputLoadsActionStagesControl : ObjectPresentationControl
	{
		public InputLoadsActionStagesControl()
		{
			this.InitializeComponent();

			// Subscribed here so the handler also runs for the null assignment made by
			// LoadsChanged.
			this.DataContextChanged += this.LoadDataContextChanged;

			// All eight child controls share one handler, so an edit in any of them rebuilds the
			// whole layout, not just its own section.
			this.inputLoadPermanentControl.LoadsChanged += this.LoadsChanged;
			this.initialsControlStandalone.LoadsChanged += this.LoadsChanged;
			this.initialsControl.LoadsChanged += this.LoadsChanged;
			this.inputLoadPrestressingUserInputControl.LoadsChanged += this.LoadsChanged;
			this.inputLoadPrestressingAfterTransferControl.LoadsChanged += this.LoadsChanged;
			this.inputLoadPrestressingAfterLongTermLossesControl.LoadsChanged += this.LoadsChanged;
			this.inputLoadPrestressingIncrementsControl.LoadsChanged += this.LoadsChanged;
			this.inputLoadPrestressingTotalControl.LoadsChanged += this.LoadsChanged;
		}

		private void LoadDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// Only this view model type drives the layout; any other value, including null, falls
			// to the else branch.
			if (this.DataContext is GALVENO.ConcServicePresentation.InputLoadsActionStagesControlVM inputLoadsVM)
			{
				this.initialDeterminationPart.Visibility = inputLoadsVM.IsCompositeCss
					? Visibility.Collapsed
					: Visibility.Visible;

				// The child gets this control's own DataContext, the same view model object, when
				// its mode applies; otherwise it gets null, so the hidden control is not bound to
				// the view model.
				this.inputLoadPermanentControl.DataContext = inputLoadsVM.InitialDetermination == InitialDetermination.FullyTensionedUnbonded
					? DataContext
					: null;
				// This is permanentLoadPart; PermanentLoadPart, set later from IsPermanent(), is a
				// separate element.
				this.permanentLoadPart.Visibility = inputLoadsVM.InitialDetermination == InitialDetermination.FullyTensionedUnbonded
					? Visibility.Visible
					: Visibility.Collapsed;

				// In either branch at most one of the two initials controls gets the view model,
				// and only for PartiallyTensionedBonded; the other is always detached and
				// collapsed.
				if (inputLoadsVM.IsStandalone)
				{ 
					this.initialsControlStandalone.DataContext = inputLoadsVM.InitialDetermination == InitialDetermination.PartiallyTensionedBonded
						? DataContext
						: null;
					this.initialsControl.DataContext = null;
					this.cssInitialsPartStandalone.Visibility = inputLoadsVM.InitialDetermination == InitialDetermination.PartiallyTensionedBonded
						? Visibility.Visible
						: Visibility.Collapsed;
					this.cssInitialsPart.Visibility = Visibility.Collapsed;
				}
				else
				{
					this.initialsControlStandalone.DataContext = null;
					this.initialsControl.DataContext = inputLoadsVM.InitialDetermination == InitialDetermination.PartiallyTensionedBonded
						? DataContext
						: null;
					this.cssInitialsPartStandalone.Visibility = Visibility.Collapsed;
					this.cssInitialsPart.Visibility = inputLoadsVM.InitialDetermination == InitialDetermination.PartiallyTensionedBonded 
						? Visibility.Visible
						: Visibility.Collapsed;
				}


				// Each of the three prestress input controls is bound and visible only for its own
				// PrestressInputType value, so at most one of them shows.
				this.inputLoadPrestressingUserInputControl.DataContext = inputLoadsVM.PrestressInputType == PrestressInputType.DesignPrestressingValues
					? DataContext
					: null;
				this.inputLoadPrestressingUserInputControl.Visibility = inputLoadsVM.PrestressInputType == PrestressInputType.DesignPrestressingValues
					? Visibility.Visible
					: Visibility.Collapsed;

				this.inputLoadPrestressingAfterTransferControl.DataContext = inputLoadsVM.PrestressInputType == PrestressInputType.PrestressingAfterTransferLosses
					? DataContext
					: null;
				this.inputLoadPrestressingAfterTransferControl.Visibility = inputLoadsVM.PrestressInputType == PrestressInputType.PrestressingAfterTransferLosses
					? Visibility.Visible
					: Visibility.Collapsed;

				this.inputLoadPrestressingAfterLongTermLossesControl.DataContext = inputLoadsVM.PrestressInputType == PrestressInputType.PrestressingAfterLongTermLosses
					? DataContext
					: null;
				this.inputLoadPrestressingAfterLongTermLossesControl.Visibility = inputLoadsVM.PrestressInputType == PrestressInputType.PrestressingAfterLongTermLosses
					? Visibility.Visible
					: Visibility.Collapsed;

				// Increments and total are complementary: for DesignPrestressingValues or
				// PrestressingAfterTransferLosses the increments control and its section show and
				// the total is hidden; for PrestressingAfterLongTermLosses only the total shows.
				this.inputLoadPrestressingIncrementsControl.DataContext = inputLoadsVM.PrestressInputType != PrestressInputType.PrestressingAfterLongTermLosses
					? DataContext
					: null;
				this.inputLoadPrestressingIncrementsControl.Visibility = inputLoadsVM.PrestressInputType != PrestressInputType.PrestressingAfterLongTermLosses
					? Visibility.Visible
					: Visibility.Collapsed;
				this.PrestressingIncrements.Visibility = inputLoadsVM.PrestressInputType != PrestressInputType.PrestressingAfterLongTermLosses
					? Visibility.Visible
					: Visibility.Collapsed;

				this.inputLoadPrestressingTotalControl.DataContext = inputLoadsVM.PrestressInputType == PrestressInputType.PrestressingAfterLongTermLosses
					? DataContext
					: null;
				this.inputLoadPrestressingTotalControl.Visibility = inputLoadsVM.PrestressInputType == PrestressInputType.PrestressingAfterLongTermLosses
					? Visibility.Visible
					: Visibility.Collapsed;
				this.PrestressingTotal.Visibility = inputLoadsVM.PrestressInputType == PrestressInputType.PrestressingAfterLongTermLosses
					? Visibility.Visible
					: Visibility.Collapsed;

				this.PermanentLoadPart.Visibility = inputLoadsVM.IsPermanent()
					? Visibility.Visible
					: Visibility.Collapsed;
				this.prestressingInputPart.Visibility = inputLoadsVM.IsPrestress()
					? Visibility.Visible
					: Visibility.Collapsed;

				// Both sub-view-models are checked for null before Loads.Any() is called, and both
				// must hold at least one load for the section to show.
				this.prestressingPart.Visibility =
					inputLoadsVM.PrestressIncrementsVM != null && inputLoadsVM.PrestressIncrementsVM.Loads.Any() &&
					inputLoadsVM.PrestressTotalVM != null && inputLoadsVM.PrestressTotalVM.Loads.Any()
					? Visibility.Visible
					: Visibility.Collapsed;

				// Exactly one of the two input type selectors is visible: the reduced one for a
				// composite cross-section or PartiallyTensionedBonded, the full one otherwise.
				if (inputLoadsVM.IsCompositeCss || inputLoadsVM.InitialDetermination == InitialDetermination.PartiallyTensionedBonded)
				{
					this.prestressInputTypeAll.Visibility = Visibility.Collapsed;
					this.prestressInputTypeReduced.Visibility = Visibility.Visible;
				}
				else
				{
					this.prestressInputTypeReduced.Visibility = Visibility.Collapsed;
					this.prestressInputTypeAll.Visibility = Visibility.Visible;
				}

				// Both selectors take the same enabled state, including the hidden one, so
				// switching between them keeps it consistent.
				this.prestressInputTypeAll.IsEnabled = inputLoadsVM.EnableForceTable;
				this.prestressInputTypeReduced.IsEnabled = inputLoadsVM.EnableForceTable;


				if (!inputLoadsVM.IsOriginInCenterOfGravity)
				{
					// The message shown comes from the issue's Description, so the panel and the
					// issue share the same wording.
					var issue = new CentreOfGravityIsNotCoordinateOrigin();
					this.statusText.Text = issue.Description;

					this.statusBorder.Visibility = Visibility.Visible;
					this.statusText.Visibility = Visibility.Visible;
				}
				else
				{
					// Text is cleared as well as hidden, so no stale message remains when the
					// origin condition changes.
					this.statusText.Text = null;

					this.statusBorder.Visibility = Visibility.Collapsed;
					this.statusText.Visibility = Visibility.Collapsed;
				}

				// The warning is shown only when the view model reports that the tendons are not
				// in stages.
				if (TendonsInStages(inputLoadsVM))
				{
					this.TendonsNotInStages.Visibility = Visibility.Collapsed;
				}
				else
				{
					this.TendonsNotInStages.Visibility = Visibility.Visible;
				}

			}
			else
			{
				// This branch also runs during the null step of LoadsChanged, briefly detaching
				// every child before the view model is reassigned.
				this.inputLoadPermanentControl.DataContext = null;
				this.initialsControlStandalone.DataContext = null;
				this.initialsControl.DataContext = null;
				this.inputLoadPrestressingUserInputControl.DataContext = null;
				this.inputLoadPrestressingAfterTransferControl.DataContext = null;
				this.inputLoadPrestressingAfterLongTermLossesControl.DataContext = null;
				this.inputLoadPrestressingIncrementsControl.DataContext = null;
				this.inputLoadPrestressingTotalControl.DataContext = null;
			}
		}

		/// <summary>
		/// A null view model counts as tendons being in stages, which keeps the warning hidden;
		/// otherwise the view model's own check decides.
		/// </summary>
		private bool TendonsInStages(InputLoadsActionStagesControlVM inputLoadsVM)
		{
			if (inputLoadsVM == null)
			{
				return true;
			}
			return inputLoadsVM.TendonsInStages();
		}

		private void LoadsChanged(object sender, EventArgs e)
		{
			// fake change
			var loads = this.DataContext;
			// Assigning the identical object would not raise DataContextChanged, so the null step
			// forces two change notifications and a full recompute.
			this.DataContext = null;
			this.DataContext = loads;
		}

		private void ActionStages_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			// Both AddedItems and RemovedItems must be non-empty, so an initial selection without
			// a previous item does not trigger the rebuild.
			if (sender is DataModelComboBox cbb && e.AddedItems.Count > 0 && e.RemovedItems.Count > 0)
			{
				// We need to refire the validation when the ComboBox selection changes as those are not registered automatically
				this.LoadsChanged(null, null);
			}
		}
	}
}
