using GALVENO.Collections.Concrete;
using CI.Common;
using CI.DataModel;
using CI.Mathematics;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.Results;
using GALVENO.StructModel.Loading;
using GALVENO.UI.Services.Prestress.Properties;
using Fluent;
using SyneLin.StructModel.Libraries.ConstructionStage;
using Prism.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace GALVENO.UI.Services.Prestress
{
	internal class ConstrStagesViewModel : NotifyPropertyChangedImpl, IDisposable
	{
		#region private attributes

		/// <summary>
		/// Gets a value indicating whether the object is disposed.
		/// </summary>
		private bool disposed;

		/// <summary>
		/// Represents Construction stages container
		/// </summary>
		private IContainer<IConstructionStage> stagesContainer;

		/// <summary>
		/// Represents all load cases that are defined in steel project
		/// </summary>
		private IList<ILoadCase> loadCases;

		/// <summary>
		/// Represents all combinations that are defined in steel project
		/// </summary>
		private IList<ICombiInput> combinations;

		/// <summary>
		/// Represents selected stage
		/// </summary>
		private ConstrStageViewModel selectedStage;

		#endregion

		#region private fields

		/// <summary>
		/// The reference to viewmodel
		/// </summary>
		private TendonDesignerViewModel viewModel;

		/// <summary>
		/// The reference to construction stage factory
		/// </summary>
		private IConstructionStageFactory constStagesFactory;

		/// <summary>
		/// Gets the message.
		/// </summary>
		private string message;

		/// <summary>
		/// Indicates whether viewmodel is valid.
		/// </summary>
		private bool isValid;

		private readonly ObservableCollection<ConstrStageViewModel> stageItems = new ObservableCollection<ConstrStageViewModel>();

		#endregion

		#region .ctor

		public ConstrStagesViewModel(TendonDesignerViewModel viewModel)
		{
			this.AddStageCommand = new DelegateCommand<object>(this.AddStage);
			this.DeleteStageCommand = new DelegateCommand<object>(this.DeleteStage, this.CanDeleteStage);

			this.viewModel = viewModel;
			this.Initialize();
		}

		#endregion

		#region public properties

		/// <summary>
		/// Gets command to add new stage
		/// </summary>
		public DelegateCommand<object> AddStageCommand { get; private set; }

		/// <summary>
		/// Gets command to delete selected stage
		/// </summary>
		public DelegateCommand<object> DeleteStageCommand { get; private set; }

		/// <summary>
		/// Gets a container with construction stages
		/// </summary>
		public IContainer<IConstructionStage> Stages
		{
			get
			{
				return this.stagesContainer;
			}
		}

		/// <summary>
		/// Gets a collection of constructions stages
		/// </summary>
		public ObservableCollection<ConstrStageViewModel> StageItems
		{
			get
			{
				bool functionalityIsNotReadOnly = false;
				// Stages are editable only when the project's modeler grants EditModel; without a
				// modeler every new stage view model gets false.
				if (this.viewModel.Project is { Modeler: { } })
				{
					functionalityIsNotReadOnly = this.viewModel.Project.Modeler.GetFunctionality().Contains(TDFunction.EditModel);
				}

				// The getter also syncs: any stage in the container without a view model gets one
				// here, so reading StageItems after adding a stage is what makes it appear.
				foreach (IConstructionStage cs in this.stagesContainer)
                {
                    // each stage gets its view model only once
                    if (!this.stageItems.Where(i => i.Stage == cs).Any())
                    {
					    ConstrStageViewModel itemViewModel = new ConstrStageViewModel(cs, functionalityIsNotReadOnly);
					    itemViewModel.AvailableLoadCases = this.AvailableLoadCases;
					    itemViewModel.AllCombinations = this.AvailableCombinations;
					    // Any edit on a stage view model runs OnStagesContainerChanged, which
					    // clears all section and tendon stage results.
					    itemViewModel.PropertyChanged += this.vm_PropertyChanged;
					    this.stageItems.Add(itemViewModel);
				    }
                }

				return this.stageItems;
			}
		}

		private void vm_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			this.OnStagesContainerChanged();
		}

		/// <summary>
		/// Gets or sets a selected stage
		/// </summary>
		public ConstrStageViewModel SelectedStage
		{
			get
			{
				return this.selectedStage;
			}

			set
			{
				if (this.selectedStage != value)
				{
					this.selectedStage = value;
					OnPropertyChanged("SelectedStage");
				}
			}
		}

		/// <summary>
		/// Gets a collection of permanent load cases
		/// </summary>
		public ObservableCollection<ILoadCase> PermanentLoadCases { get; private set; }

		/// <summary>
		/// Gets a collection of available load cases
		/// </summary>
		public ObservableCollection<ILoadCase> AvailableLoadCases { get; private set; }

		/// <summary>
		/// Gets a collection of available combinations
		/// </summary>
		public ObservableCollection<ICombiInput> AvailableCombinations { get; private set; }

		/// <summary>
		/// Gets the localized message stating reason of why the viewmodel is invalid.
		/// </summary>
		public string Message
		{
			get { return this.message; }
			set { if (this.message != value) { this.message = value; OnPropertyChanged(nameof(Message)); } }
		}

		/// <summary>
		/// Gets a value indicating whether this viewmodel is valid.
		/// </summary>
		public bool IsValid
		{
			get { return this.isValid; }

			private set
			{
				if (this.isValid != value)
				{
					this.isValid = value;
					this.OnPropertyChanged(nameof(this.IsValid));
					this.OnPropertyChanged(nameof(this.IconVisibility));
				}
			}
		}

		/// <summary>
		/// Gets the visibility of the warning icon.
		/// </summary>
		public Visibility IconVisibility
		{
			get
			{
				if (!this.IsValid)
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

		#region public methods
		internal void LoadCasesChanged()
		{
			viewModel.ReorderCombiButtonBackground = System.Windows.Application.Current.Resources["RedGradientBackground"] as LinearGradientBrush;
			viewModel.ReorderCombiButtonBorder = System.Windows.Application.Current.Resources["RedGradientBorder"] as LinearGradientBrush;
			this.viewModel.TendonsStageResultProvider.Clear();
			this.viewModel.RefreshInfo();
		}

		internal void RefreshCombinations()
		{
			this.InitializeCombinations();
			bool refresh = false;
			foreach (ConstrStageViewModel item in this.stageItems)
			{
				item.NotifyPropertyChanged(nameof(item.AvailableCombinations));
				// refresh starts false and is never set to true here, so RefreshCombinations on
				// items does not run from this loop.
				if (refresh)
				{
					item.RefreshCombinations();
					refresh = false;
				}
			}

			this.ResetRcsCommands();
		}

		internal void ResetRcsCommands()
		{
			this.viewModel.RcsCommand.RaiseCanExecuteChanged();
			this.viewModel.DeflectionCommand.RaiseCanExecuteChanged();
		}

		internal void DeleteRcsResults()
		{
			this.viewModel.Project.ServiceInputParam.ResultValidationService.InvalidateResOnWholeStructure(ResultType.StressStrain | ResultType.Deformation);
		}

		internal bool ValidateLoadCases()
		{
			var items = this.StageItems;

			if (items != null)
			{
				// Stages are sorted by time so the indices below follow construction order, not
				// container order.
				var orderedStages = items.OrderBy(x => x.Stage.Time).ToList();
				var selfWeightStageIndices = new List<int>();
				var permanentStageIndices = new List<int>();
				var prestressedStageIndices = new List<int>();
				for (var i = 0; i < orderedStages.Count; i++)
				{
					foreach (var x in orderedStages[i].Stage.LoadCases)
					{
						if (x.IsSelfWeight)
							selfWeightStageIndices.Add(i);
						if (x.IsPermanentPrestressingPretensioned)
							permanentStageIndices.Add(i);
						if (x.IsPermanentPrestressingPosttensioned)
							prestressedStageIndices.Add(i);
					}
				}
				// A stage with several matching load cases would add its index more than once;
				// Distinct leaves one entry per stage.
				selfWeightStageIndices = selfWeightStageIndices.Distinct().ToList();
				permanentStageIndices = permanentStageIndices.Distinct().ToList();
				prestressedStageIndices = prestressedStageIndices.Distinct().ToList();


				if (permanentStageIndices.Any())
				{
					// On an unstaged structure pretensioned prestressing must first appear in
					// stage index 1 of the time-ordered list.
					if (!StructuralModelTools.ConstructionStageTools.IsStructureStaged(viewModel.Project.StructuralModel, out bool _)
					 && permanentStageIndices.First() != 1)
					{
						this.Message = Resources.PrestressingIsNotInFirstStage;
						this.IsValid = false;
						return false;
					}
					// Post-tensioned prestressing must start strictly after the first pretensioned
					// stage; the same or an earlier stage is rejected.
					if (prestressedStageIndices.Any() && prestressedStageIndices.First() <= permanentStageIndices.First())
					{
						this.Message = Resources.PretensionedAndPosttensionedInOneStage;
						this.IsValid = false;
						return false;
					}
				}
			}
			
			// No stages, or no pretensioned prestressing, always counts as valid.
			this.Message = string.Empty;
			this.IsValid = true;
			return true;
		}

		#endregion

		#region private methods

		/// <summary>
		/// Initializes viewmodel.
		/// </summary>
		private void Initialize()
		{
			// Set on the field directly so the constructor raises no IsValid or IconVisibility
			// notifications.
			this.isValid = true;
			this.constStagesFactory = this.viewModel.Project.StructuralModel.ConstructionStageFactory;

			this.stagesContainer = this.viewModel.Project.ContainerStorage.GetContainer<IConstructionStage>();
			this.loadCases = this.viewModel.Project.ContainerStorage.GetContainer<ILoadCase>().GetElements().Values.ToList();
			this.combinations = this.viewModel.Project.ContainerStorage.GetContainer<ICombiInput>().GetElements().Values.ToList();

			// Lists and validation are set up only when all three containers exist; otherwise
			// AvailableLoadCases and AvailableCombinations stay null.
			if (this.stagesContainer != null && this.loadCases != null && this.combinations != null)
			{
				this.InitializeLoadCases();
				this.InitializeCombinations();

				this.ValidateLoadCases();
			}
		}

		/// <summary>
		/// Initializes load cases that can be shown in the Stages
		/// </summary>
		private void InitializeLoadCases()
		{
			this.PermanentLoadCases = new ObservableCollection<ILoadCase>(this.loadCases.Where(l => l.LoadType == LoadCaseType.PermanentDirect));

			IEnumerable<ILoadCase> assumedPermanentLCs = Enumerable.Empty<ILoadCase>();
			foreach (var cs in this.stagesContainer)
			{
				// Builds the sequence of load cases already used by stages; those are excluded
				// from the available list below.
				assumedPermanentLCs = assumedPermanentLCs.Where(l => l.LoadType == LoadCaseType.PermanentDirect).Concat(cs.LoadCases);
			}

			// Offers only permanent direct load cases that no stage uses yet.
			this.AvailableLoadCases = new ObservableCollection<ILoadCase>(this.PermanentLoadCases.Except(assumedPermanentLCs));
		}

		/// <summary>
		/// Initializes combinations that can be used in the Stages
		/// </summary>
		private void InitializeCombinations()
		{
			this.AvailableCombinations = new ObservableCollection<ICombiInput>(this.combinations);
		}

		private void ConstrStagesViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (sender is IPropertyDataChanged)
			{
				(sender as IPropertyDataChanged).NotifyPropertyChanged(e.PropertyName);
			}
		}

		/// <summary>
		/// Executes AddStage command - adds a new stage after the given stage or between the last two stages.
		/// </summary>
		/// <param name="parameter">the stage after which the new stage is added</param>
		private void AddStage(object parameter)
		{
			if (this.constStagesFactory == null)
			{
				return;
			}

			IConstructionStage newConstructionStage = this.constStagesFactory.CreateConstructionStage();
			// Names the stage from its id minus one, so id 4 gives "Stage 3".
			newConstructionStage.Name = GALVENO.Prestress.TendonDesignerProject.Properties.Resources.Stage + (newConstructionStage.Id - 1).ToString(" 0");

			// Without a usable neighbour the new stage is placed at 365 days.
			double newTime = Conversions.DaysToSystem(365);
			if (parameter != null && parameter is ConstrStageViewModel)
			{
				// A stage added after a given stage goes one day after it.
				newTime = (parameter as ConstrStageViewModel).Stage.Time + Conversions.DaysToSystem(1);
			}
			else
			{
				IConstructionStage stageBeforeLast = this.stagesContainer.ElementAtOrDefault(this.Stages.Count - 2);
				IConstructionStage lastStage = this.stagesContainer.LastOrDefault();
				if (stageBeforeLast != null && lastStage != null)
				{
					// Otherwise the new stage is placed halfway between the last two stages, e.g.
					// 28 and 365 days give 196.5 days.
					newTime = (stageBeforeLast.Time + lastStage.Time) / 2;
				}
			}

			newConstructionStage.Time = newTime;

			this.viewModel.Project.StructuralModel.ModelChanges.NotifyItemAdd(newConstructionStage);
			this.OnStagesContainerChanged();
		}

		/// <summary>
		/// Defines a condition whether DeleteStage command can be executed - if the stages collection is bigger than 3
		/// </summary>
		/// <param name="parameter">parameter ignored</param>
		private bool CanDeleteStage(object parameter)
		{
			// At least three stages must always remain, so deletion is allowed only from four
			// stages up.
			return this.Stages.Count > 3;
		}

		/// <summary>
		/// Executes DeleteStage command - deletes a selected stage.
		/// </summary>
		/// <param name="parameter">parameter ignored</param>
		private void DeleteStage(object parameter)
		{
			ConstrStageViewModel item = parameter as ConstrStageViewModel;
			if (item != null)
			{
				var result = System.Windows.MessageBoxResult.No;
				result = MessageBox.Show(GALVENO.UI.Services.Prestress.Properties.Resources.DeleteConstrStage,
					GALVENO.UI.Services.Prestress.Properties.Resources.DeleteConstrStageTitle,
					MessageBoxButton.YesNo,
					MessageBoxImage.Question,
					result);
				// Any answer but No deletes, with No also being the default button.
				if (result != System.Windows.MessageBoxResult.No)
				{
					this.viewModel.Project.StructuralModel.ModelChanges.NotifyItemDelete(item.Stage);

					// The handler is removed first so removing the stage does not fire a second
					// results reset through vm_PropertyChanged.
					item.PropertyChanged -= this.vm_PropertyChanged;
					this.stagesContainer.Remove(item.Stage);
					this.stageItems.Remove(item);

					// The deleted stage's load cases go back to the available list so other stages
					// can use them.
					this.AvailableLoadCases.AddRange(item.Stage.LoadCases);
					this.OnStagesContainerChanged();
				}
			}
		}

		/// <summary>
		/// Each time Stages container changes, this method notfies UI and changes Results to invalids.
		/// </summary>
		private void OnStagesContainerChanged()
		{
			this.DeleteStageCommand.RaiseCanExecuteChanged();
			// Refreshes the container before raising StageItems, so the getter sees the current
			// stages when it rebuilds.
			this.stagesContainer.Refresh(false);

			this.OnPropertyChanged(nameof(this.StageItems));

			// Any stage change invalidates all section results and tendon stage results.
			this.viewModel.DeleteResultAllSections();
			this.viewModel.TendonsStageResultProvider.Clear();
		}

		#endregion privat methods

		#region IDisposable Members

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (!this.disposed)
			{
				if (disposing)
				{
					this.viewModel = null;
					this.selectedStage = null;

					if (this.stageItems != null)
					{
						foreach (var item in this.stageItems)
						{
							item.PropertyChanged -= this.vm_PropertyChanged;
						}

						this.stageItems.Clear();
					}
				}

				this.disposed = true;
			}
		}

		#endregion
	}
}
