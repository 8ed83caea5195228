/*
 * View-model logic behind the tendon designer's construction-stage, calculation and check-result
 * ribbon actions. Construction-stage buttons forward to the stages view model and re-query their
 * own command, while the Calculate command runs the FEM solve, clears dependent results and then
 * reloads whichever main view is active. The calculation ribbon button's brushes and enabled state
 * are all derived from the FEM calculation manager, so every path that changes calculation state
 * raises change notifications for those three properties and re-queries the result commands. The
 * check-stage and generation-strategy properties write to the project or the active design member
 * and discard the results that depend on them.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Unity;
using System.Linq;
using System.ComponentModel;

using SyneLin.StructModel.Libraries.ConstructionStage;
using SyneLin.StructModel.Loading;

using Prism.Commands;

using CI.Common;
using CI.Common.CheckMember;
using GALVENO.Concrete.SingleCheckProject.Builder;
using CI.DataModel;


using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.Prestress.TendonDesignerProjectCore;
using GALVENO.Services.Common;
using GALVENO.Services.Prestress;
using GALVENO.StructModel.Loading;
using GALVENO.UI.Common;
using GALVENO.UI.ProjectUI;
using GALVENO.UI.Services.Prestress;
using GALVENO.UI.Services.Prestress.Properties;
using GALVENO.Results;


namespace GALVENO.UI.Services.Prestress
{
	using Results = GALVENO.Results;
	/// <summary>
	/// Represents the view model for the TendonDesigner UI.
	/// </summary>
	public partial class TendonDesignerViewModel : NotifyPropertyChangedImpl, IServiceViewModel
	{
        #region Construction stage

        /// <summary>
        /// Method of constructional stage button actions.
        /// </summary>
        /// <param name="obj">button command</param>
        private void ConstrStagesAction(object obj)
        {
             // The command parameter is a button key string; keys that match no branch, or a
             // declined confirmation, fall through to the can-execute refresh only.
             var name = obj.ToString();
            if (name.Equals("Create"))
            {
                this.ConstrStagesViewModel.AddStageCommand.Execute(this.ConstrStagesViewModel.SelectedStage);
            }
            else if (name.Equals("Delete"))
            {
                this.ConstrStagesViewModel.DeleteStageCommand.Execute(this.ConstrStagesViewModel.SelectedStage);
            }
            else if (name.Equals("ReorderCombi") && MessageBox.Show(Properties.Resources.AskReorderCombi, Properties.Resources.ReorderCombi, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                var containerStorage = this.Project.ContainerStorage;

                // Combinations are refilled from the current stage and combination containers, and
                // limit-value results are invalidated only when this reports a change. The stages
                // view refreshes its combinations and the button highlight is cleared even when
                // nothing changed.
                if (TendonDesignerProject.AutoFillCombinations(containerStorage.GetContainer<IConstructionStage>(), containerStorage.GetContainer<ICombiInput>()))
                {
                    this.Project.ServiceInputParam.ResultValidationService.InvalidateResOnWholeStructure(Results.ResultType.RcsLimitValue);
                    MessageBox.Show(Properties.Resources.ReorderCombiMessage, Properties.Resources.ReorderCombi, MessageBoxButton.OK, MessageBoxImage.Information);
                }

                this.ConstrStagesViewModel.RefreshCombinations();
                ReorderCombiButtonBackground = ReorderCombiButtonBorder = Brushes.Transparent;
            }

            // Runs after every action so Delete's enabled state follows the new stage count and
            // selection.
            ConstrStageCommand.RaiseCanExecuteChanged();
		}

		/// <summary>
		/// Determines whether can be pressed construction stage button action or not.
		/// </summary>
		/// <param name="arg">button command</param>
		/// <returns>true if can be pressed construction stage button action, otherwise false</returns>
		private bool CanConstrStagesAction(object arg)
		{ 
			// Since && binds tighter than ||, every key except "Delete" is always enabled. Delete
			// needs a selected stage and more than three stages: with 3 stages it is disabled,
			// with 4 it is enabled.
			return !arg.ToString().Equals("Delete") || this.ConstrStagesViewModel.SelectedStage != null && this.ConstrStagesViewModel.Stages.Count > 3; 
        }

		/// <summary>
		/// <see cref="ConstrStagesViewModel.PropertyChanged"/> event handler.
		/// </summary>
		/// <param name="sender">The source of this event.</param>
		/// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
		private void OnConstrStagesViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Delete's can-execute depends on the selection, so a selection change must re-query
			// the command.
			if(e.PropertyName == "SelectedStage")
				ConstrStageCommand.RaiseCanExecuteChanged();
		}

        #endregion Construction stage

        #region Calculation

        /// <summary>
        /// Calculation button command.
        /// </summary>
        public DelegateCommand<object> CalculateCommand { get; set; }

		/// <summary>
		/// Gets the calculation ribbon button background depends on <see cref="ICalculationManager.IsAllCalculated"/>.
		/// </summary>
		public System.Windows.Media.Brush CalcRibbonButtonBackground
		{
			get
			{
				// Once every load case is calculated the button loses its highlight. Otherwise it
				// is drawn with a red gradient.
				if(this.Project.FemCalcManager.IsAllCalculated)
					return Brushes.Transparent;

				System.Windows.Media.LinearGradientBrush brush;

				// The application resource is used when present. The `as` cast yields null if that
				// resource is not a LinearGradientBrush.
				if (Application.Current.Resources.Contains("RedGradientBackground"))
				{
					brush = Application.Current.Resources["RedGradientBackground"] as System.Windows.Media.LinearGradientBrush;
				}
				else // for outside the main application (e.g. UI tests or TendonDesigner scripts)
				{
					// Fallback brush built in code with four stops, so the property still returns
					// a gradient when the resource dictionary does not define it.
					brush = new System.Windows.Media.LinearGradientBrush(
						new System.Windows.Media.GradientStopCollection(4)
						{
							new System.Windows.Media.GradientStop(System.Windows.Media.Color.FromArgb(255, 253, 179, 179), 0),
							new System.Windows.Media.GradientStop(System.Windows.Media.Color.FromArgb(255, 251, 205, 205), 1),
							new System.Windows.Media.GradientStop(System.Windows.Media.Color.FromArgb(255, 252, 138, 138), 0.5),
							new System.Windows.Media.GradientStop(System.Windows.Media.Color.FromArgb(255, 251, 136, 136), 0.75),
						}
					);
				}
				return brush;
			}
		}

		/// <summary>
		/// Gets the calculation ribbon button border depends on <see cref="ICalculationManager.IsAllCalculated"/>.
		/// </summary>
		public System.Windows.Media.Brush CalcRibbonButtonBorder
		{
			get
			{
				// Mirrors the background getter, but uses the border resource key and a three-stop
				// fallback.
				if(this.Project.FemCalcManager.IsAllCalculated)
					return Brushes.Transparent;

				System.Windows.Media.LinearGradientBrush brush;

				if (Application.Current.Resources.Contains("RedGradientBorder"))
				{
					brush = Application.Current.Resources["RedGradientBorder"] as System.Windows.Media.LinearGradientBrush;
				}
				else // for outside the main application (e.g. UI tests or TendonDesigner scripts)
				{
 				    brush = new System.Windows.Media.LinearGradientBrush(
						new System.Windows.Media.GradientStopCollection(3)
						{
							new System.Windows.Media.GradientStop(System.Windows.Media.Color.FromArgb(255, 194, 43, 43), 0),
							new System.Windows.Media.GradientStop(System.Windows.Media.Color.FromArgb(255, 194, 71, 71), 1),
							new System.Windows.Media.GradientStop(System.Windows.Media.Color.FromArgb(255, 194, 54, 54), 0.5),
						}
					);
				}
				return brush;
			}
		}

		/// <summary>
		/// Gets whether calculation ribbon button is enabled depends on <see cref="ICalculationManager.IsAllCalculated"/>.
		/// </summary>
		public bool CalcRibbonButtonEnabled
		{
			get
            {
                // Enabled exactly when at least one load case still lacks results.
                if (this.Project.FemCalcManager.IsAllCalculated)
					return false;
				return true;
			}
		}

		/// <summary>
		/// Sets the value indicates whether the <see cref="TendonDesignerProject"/> has a given <see cref="ILoadCase"/> calculated.
		/// </summary>
		/// <param name="loadCase">The load case where set FEm calculation result.</param>
		/// <param name="hasResult">if set to <c>true</c> the project has the given load case calculated.</param>
		public void SetHasResult(ILoadCase loadCase, bool hasResult)
		{
			// The ribbon properties are computed from the manager, so the manager must be updated
			// before the notifications below are raised.
			this.Project.FemCalcManager.SetHasResult(loadCase, hasResult);
			OnPropertyChanged("CalcRibbonButtonBackground");
			OnPropertyChanged("CalcRibbonButtonBorder");
			OnPropertyChanged("CalcRibbonButtonEnabled");
			// The RCS, deflection and stress commands are re-queried because a result flag has
			// changed.
			RcsCommand.RaiseCanExecuteChanged();
			DeflectionCommand.RaiseCanExecuteChanged();
			StressCommand.RaiseCanExecuteChanged();
		}
		
		/// <summary>
		/// Creates a Calculation commands.
		/// </summary>
		private void CalculationConstructor()
		{
			// Can-execute depends only on whether the project has a modeler.
			this.CalculateCommand = new DelegateCommand<object>(CalculateAction, CanCalculateAction);
		}

		/// <summary>
		/// Method of Calculate button actions.
		/// </summary>
		/// <param name="obj">button command</param>
		private void CalculateAction(object obj)
        {
            // Only the "All" key does anything; any other parameter leaves the view untouched.
            if (obj.ToString().Equals("All"))
            {
                // Members that are not on-bed and are invalid for pretensioned tendons only
                // trigger a warning; the calculation still runs.
                if (DesignMembers != null)
                    if (DesignMembers.Where(db => db.MemberType != PretensionedMemberType.OnBed && !db.IsValidForPretensionedTendon).Any())
                        MessageBox.Show(this.MainWindow, Properties.Resources.SomeMemberAreNotOKForPretensioning, Properties.Resources.FEMCalculation, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                // The steps below run whether or not the calculation succeeded. They discard RCS
                // and section results that were based on the previous solution and refresh the
                // ribbon state.
                this.CalculateAll();
				ResetRcsProject();
                DeleteResultAllSections();
				OnPropertyChanged("CalcRibbonButtonBackground");
				OnPropertyChanged("CalcRibbonButtonBorder");
				OnPropertyChanged("CalcRibbonButtonEnabled");
				RcsCommand.RaiseCanExecuteChanged();
				DeflectionCommand.RaiseCanExecuteChanged();
				StressCommand.RaiseCanExecuteChanged();
				UpdateSettingForResultPrestress();

				// The active main view is identified by comparing the stored delegate with the
				// handler methods. Task-based views are deactivated and reactivated so they
				// rebuild from the new results, and any other view is re-invoked with a null
				// argument.
				if (actionMainView == this.DoReinforcement)
				{
					DeactivateReinforcementTask();
					ActivateReinforcementTask();
                }
                else if (actionMainView == this.DoDeflection)
                {
                    DeactivateDeflectionTask();
                    ActivateDeflectionTask();
                }
                else if (actionMainView == this.DoCheckResults)
                {
                    DeactivateCheckResultsTask();
                    ActivateCheckResultsTask();
                }
                else
                {
                    actionMainView(null);
                }
            }
		}

		/// <summary>
		/// Calculates all FEM load cases.
		/// </summary>
		private bool CalculateAll()
		{
			// Returns false without doing anything when no modeler exists.
			var ok = false;
			if (this.Project.Modeler != null)
			{
				// delete all stored results
				this.Project.DeleteTemporaryResults();
				IList<IFemCalculationError> calcErrors;
				// Success requires both a true return and an empty error list. A true return that
				// still reports errors is handled as a failure and shows the error dialog.
				if (this.Project.Modeler.CalculateAll(false, this.MainWindow, out calcErrors) && !calcErrors.Any())
				{
					// Marks all load cases as calculated and refreshes the prestress losses before
					// the success message is shown.
					this.Project.FemCalcManager.Initalize(true);
					this.RefreshResultLosses(false);
					// Without a WPF Application, such as in test runs, there is no splash window
					// to close.
					if (Application.Current != null) // not by BDTest
						SyneLin.ImportUI.SplashWndController.CloseSplash();
					CommonUIHelper.BringWindowToTop(this.MainWindow);
					MessageBox.Show(this.MainWindow, Properties.Resources.FEMCalculationOK, Properties.Resources.FEMCalculation, MessageBoxButton.OK, MessageBoxImage.Information);
					ok = true;
				}
				else
				{
					if (Application.Current != null) // not by BDTest
						SyneLin.ImportUI.SplashWndController.CloseSplash();
					CommonUIHelper.BringWindowToTop(this.MainWindow);
					// A failure with no error details gets a generic message box. Otherwise the
					// errors are listed in a modal dialog that has no cancel button.
					if (!calcErrors.Any())
					{
                            MessageBox.Show(this.MainWindow, Properties.Resources.FEMCalculationError, Properties.Resources.FEMCalculation, MessageBoxButton.OK, MessageBoxImage.Error);
					}
					else
					{
						var vm = new FEMCalcErrorVM(calcErrors);
						var dlg = new GALVENO.UI.Common.PropEditDialog(this.Project.ContainerStorage, this.container, vm, false, this.LimitValueProvider, null) { DataContext = vm , CancelBtnVisibility = false };
						dlg.ShowDialog();
					}
				}
                // Brings the main window back to the front after either branch, because the
                // dialogs may have moved focus.
                CommonUIHelper.BringWindowToTop(this.MainWindow);
			}
			return ok;
		}

		/// <summary>
		/// Determines whether can be pressed Calculation button action or not.
		/// </summary>
		/// <param name="arg">button command</param>
		/// <returns>true if can be pressed Calculation button action, otherwise false</returns>
		private bool CanCalculateAction(object arg)
		{
			// Without a modeler there is nothing to calculate.
			return (this.Project.Modeler != null);
		}

        #endregion Calculation

        #region Slices

        /// <summary>
        /// Slice button command.
        /// </summary>
        public DelegateCommand<object> SliceCommand { get; set; }

        /// <summary>
        /// Slice RCS button command.
        /// </summary>
        public DelegateCommand<object> RcsCommand { get; set; }

        /// <summary>
        /// Creates a Check commands.
        /// </summary>
        private void CheckConstructor()
        {
            // Also resets the selected result tab to the first one and creates a fresh
            // check-position map.
            this.SliceCommand = new DelegateCommand<object>(SliceAction, CanSliceAction);
            this.RcsCommand = new DelegateCommand<object>(RcsAction, CanRcsAction);

            selectedTabPositions = 0;
            checkPositionMap = new CheckPositionMap();
        }

        #endregion Slices

        #region Check results

        internal void ActivateCheckResultsTask()
        {
            // Activates the plugin task held in `resultsTask`.
            ActivatePluginTask(resultsTask);
        }

        internal void DeactivateCheckResultsTask()
        {
            DeactivatePluginTask();
        }
        
        private void DoCheckResults(object[] p)
        {
            // The parameter is ignored. This method is also the handler that CalculateAction
            // compares the active view against.
            ActivateCheckResultsTask();
        }

        #endregion Check results

        public Visibility VisibilityCheck
        {
            get
            {
                // Collapsed only when the modeler's functionality includes ConcreteCheckEN. With
                // no project or modeler the element stays visible.
                if (Project != null && this.Project.Modeler != null)
                    return this.Project.Modeler.GetFunctionality().Contains(TDFunction.ConcreteCheckEN) ? Visibility.Collapsed : Visibility.Visible;
                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Gets or sets the value whether to generate only extreme limit stage.
        /// </summary>
        public bool GenerateExtremeOnly
        {
			// Reads true only for the extreme-load-stage strategy; any other strategy reads false.
			get { return this.Project.ProjectAttribute.GenerationStrategy == GenerationExtremeStrategy.SelectedCheckPositionsOnlyExtremeLoadStage; }
			set
			{
				// The boolean maps to the two strategies: true means only-extreme at selected
				// positions, false means all check positions. Nothing is written, reset or
				// notified when the mapped value already matches.
				if (this.Project.ProjectAttribute.GenerationStrategy != (value ? 
					GenerationExtremeStrategy.SelectedCheckPositionsOnlyExtremeLoadStage : GenerationExtremeStrategy.AllCheckPositions))
				{
					this.Project.ProjectAttribute.GenerationStrategy = value ? 
						GenerationExtremeStrategy.SelectedCheckPositionsOnlyExtremeLoadStage : GenerationExtremeStrategy.AllCheckPositions;

                    // The RCS project is built from the generation strategy, so it is reset after
                    // any change.
                    ResetRcsProject();

					OnPropertyChanged("GenerateExtremeOnly");
					OnPropertyChanged("DocumentCheck");
				}
			}
        }


		public GenerationExtremeStrategy ExtremeStrategy
        {
			get { return this.Project.ProjectAttribute.GenerationStrategy; }
			set
			{
				if (value != this.Project.ProjectAttribute.GenerationStrategy)
				{
					this.Project.ProjectAttribute.GenerationStrategy = value;

					ResetRcsProject();

					OnPropertyChanged("ExtremeStrategy");
					// GenerateExtremeOnly is derived from the same strategy, so it is notified as
					// well.
					OnPropertyChanged("GenerateExtremeOnly");
					OnPropertyChanged("DocumentCheck");
				}
			}
        }

        /// <summary>
        /// Gets the available construction stages depends on chosen design member.
        /// </summary>
        public IList<IConstructionStage> AvailableDesignMemberConstructionStage
        {
			get
			{
				// Returns an empty list when no design member is active.
				var list = new List<IConstructionStage>();
				if(DesignMembers == null || DesignMembers.ActualDesignMember == null)
					return list;
				var container = this.Project.StructuralModel.ContainerStorage.GetContainer<IConstructionStage>();
				// All stages are sorted with ConstructionStageComparer and cached in the
				// `constructionStages` field. Filtering this sorted list keeps the member's stages
				// in comparer order.
				constructionStages = container.GetElements().Values.OrderBy(cs => cs, new ConstructionStageComparer()).ToList();

				foreach (var item in constructionStages)
				{
					var designMemberConstructionStage = DesignMembers.ActualDesignMember.PrestressedAttribute.ConstructionStages.FirstOrDefault(dcs => dcs.Stage == item);
					if(designMemberConstructionStage != null)
						list.Add(designMemberConstructionStage.Stage);
                }

				// This getter also repairs the member's selected check stage. It looks up the
				// member's entry for the same stage, and if that is a different object or null
				// (for example, the stage was removed from the member), it replaces the selection,
				// deletes the member's results and notifies.
				if (DesignMembers.ActualDesignMember.PrestressedAttribute.SelectedCheckConstructionStage != null)
                {
					var currentStage = DesignMembers.ActualDesignMember.PrestressedAttribute.ConstructionStages.FirstOrDefault(dm => dm.Stage == DesignMembers.ActualDesignMember.PrestressedAttribute.SelectedCheckConstructionStage.Stage);
					if (DesignMembers.ActualDesignMember.PrestressedAttribute.SelectedCheckConstructionStage != currentStage)
                    {
						DesignMembers.ActualDesignMember.PrestressedAttribute.SelectedCheckConstructionStage = currentStage;
						DeleteResultsOnDesignMember(DesignMembers.ActualDesignMember);

						OnPropertyChanged("ActualDesignMemberConstructionStage");
						OnPropertyChanged("DocumentCheck");
					}
				}
				// The entry returned by GetAllStages is always appended last, after the member's
				// own stages.
				list.Add(GetAllStages());
				return list;
			}
        }

        /// <summary>
        /// Gets or sets the actual construction stage depends on the design member selection.
        /// </summary>
        public IConstructionStage ActualDesignMemberConstructionStage
        {
			get
			{
				if(DesignMembers == null || DesignMembers.ActualDesignMember == null)
					return null;

				// With no selected check stage, the member shows the GetAllStages entry.
				if(DesignMembers.ActualDesignMember.PrestressedAttribute.SelectedCheckConstructionStage == null)
					return GetAllStages();
				return DesignMembers.ActualDesignMember.PrestressedAttribute.SelectedCheckConstructionStage.Stage;
			}
			set
			{
				if(DesignMembers == null || DesignMembers.ActualDesignMember == null)
					return;

				// With no current selection there is no Stage to compare against. The flag forces
				// the update, and the || short-circuit keeps the comparison from dereferencing
				// null.
				var foreCast = false;
				if(DesignMembers.ActualDesignMember.PrestressedAttribute.SelectedCheckConstructionStage == null)
				{
					// A null value or a negative Id means no specific stage. When nothing is
					// selected, that is already the state, so the setter returns.
					if (value == null || value.Id < 0)
						return;
					foreCast = true;
				}
				if (foreCast || value != DesignMembers.ActualDesignMember.PrestressedAttribute.SelectedCheckConstructionStage.Stage)
				{
					// A null or negative-Id value clears the selection. Otherwise the member's own
					// entry for that stage is selected, and that lookup also gives null if the
					// member lacks the stage.
					if (value == null || value.Id < 0 )
					{
						DesignMembers.ActualDesignMember.PrestressedAttribute.SelectedCheckConstructionStage = null;
					}
					else
					{
						DesignMembers.ActualDesignMember.PrestressedAttribute.SelectedCheckConstructionStage = DesignMembers.ActualDesignMember.PrestressedAttribute.ConstructionStages.FirstOrDefault(cs => cs.Stage == value);
					}
					// Results depend on the selected check stage, so they are deleted and the main
					// view is re-run with a false argument.
					DeleteResultsOnDesignMember(DesignMembers.ActualDesignMember);
                    DoActionMainView(new object[] { false });
					OnPropertyChanged("ActualDesignMemberConstructionStage");
					OnPropertyChanged("DocumentCheck");
				}
			}
        }

		/// <summary>
		/// Gets or sets the value indicating which result tab is selected.
		/// </summary>
		public int SelectedTabPositions
        {
			get
            {
                return selectedTabPositions;
            }
			set
            {
				// DocumentCheck is notified only when the tab actually changes.
				if (selectedTabPositions != value)
				{
                    selectedTabPositions = value;
                    OnPropertyChanged("DocumentCheck");
                }
			}
        }
    }
}
