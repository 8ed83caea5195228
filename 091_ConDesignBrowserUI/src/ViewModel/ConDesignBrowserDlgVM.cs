/*
 * Loads proposed design items for a typology, wraps each with its picture and design set, and
 * shows them through a filtered collection view. Changes on the filter bar or the set selection go
 * to FilterBar_PropertyChanged. A Topology change reloads from the proposer, and any other change
 * only re-runs the filter; after either, the first visible item is selected. The apply command
 * hands the selected item, the required typology, its name and a reset callback to the supplied
 * delegate. Dispose detaches both handlers.
 */
using SyneLin.Controls;
using PrideZa.ConDesignProposer;
using PrideZa.ConDesignProposer.Common;
using ConType = PrideZa.ConDesignProposer.Common.ManufacturingTypes;
using PrideZa.Diagnostics;
using Prism.Commands;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Data;

namespace ConDesignBrowserUI.ViewModel
{
	public class ConDesignBrowserDlgVM : CI.Common.NotifyPropertyChangedImpl, IDisposable
	{
		#region Static fields

		private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("condesignproposer.ui", LoggerCreationOptions.ChangeIdeaContext);

		#endregion

		#region Fields

		/// <summary>
		/// Identifies one specific design set. FilterItem matches this set by ID, and the private
		/// and company checks skip items of this set, so only the IdeaSet flag can hide them.
		/// </summary>
		private readonly Guid IdeaSetGuid = new Guid(ConDesignProposer.PrideZaDesignSetID);

		private readonly IConDesignRepository myConDesignRepository;
		private readonly IConDesignProposer myProposer;
		private System.ComponentModel.ICollectionView itemsView;

		private SolutionListItemVM selectedSolution;
		private Action<IConDesignItem, ConTypology, string, Action> myOnApply;
		private bool disposedValue;

		#endregion

		#region Public constructors

		/// <summary>
		/// The items for requiredTopology load synchronously inside the constructor, so ItemsView
		/// and the first selection exist when it returns. The filter bar's model starts with the
		/// same typology, so its filter starts as Current.
		/// </summary>
		public ConDesignBrowserDlgVM(IConDesignProposer proposer,
			IConDesignRepository conDesignRepository,
			ConTypology requiredTopology,
			string currentCode,
			IConTypologySelection selection,
			Action<IConDesignItem, ConTypology, string, Action> onApply)
		{
			myProposer = proposer;
			myConDesignRepository = conDesignRepository;
			myOnApply = onApply;

			FilterBar = new FilterBarVM(requiredTopology, new ProposalPreferences
			{
				RequiredTypology = requiredTopology,
			}, currentCode, selection);

			FilterBar.PropertyChanged += this.FilterBar_PropertyChanged;

			CDSSelection = new CDSSelectionVM();
			CDSSelection.PropertyChanged += this.FilterBar_PropertyChanged;

			// This command must exist before ApplyFilter runs, because ApplyFilter sets
			// SelectedSolution and that setter calls RaiseCanExecuteChanged on it.
			ApplyDesignSolutionCmd = new DelegateCommand(OnApplyDesignSolutionCmd, CanApplyDesignSolutionCmd);

			ideaLogger.LogDebug("Reading data for the current topology...");
			ApplyFilter(requiredTopology);
		}

		/// <summary>
		/// Both FilterBar and CDSSelection raise into this handler. Only a Topology change rebuilds
		/// the item list. Every other change, such as set flags or full text, calls Refresh so
		/// FilterItem is re-evaluated over the existing items. SelectedSolution then becomes the
		/// first item that passes, or null if none does.
		/// </summary>
		private void FilterBar_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "Topology")
			{
				ideaLogger.LogDebug("Reading data for the required topology...");
				ApplyFilter(FilterBar.GetModel().RequiredTypology);
			}

			ideaLogger.LogDebug($"Refreshing data based on the current filter settings: IDEA set active = {this.CDSSelection.IdeaSet}, private set active = {CDSSelection.PrivateSet}, company set active = {CDSSelection.CompanySet}, bolted = {this.FilterBar.Bolted}, welded = {this.FilterBar.Welded}, full text = '{this.FilterBar.FullText}'.");
			ItemsView.Refresh();
			ideaLogger.LogTrace("Moving to the first item");
			ItemsView.MoveCurrentToFirst();
			SelectedSolution = ItemsView.CurrentItem as SolutionListItemVM;
			ApplyDesignSolutionCmd.RaiseCanExecuteChanged();
		}

		#endregion

		#region Public properties

		public FilterBarVM FilterBar { get; set; }

		public CDSSelectionVM CDSSelection { get; set; }

		public System.ComponentModel.ICollectionView ItemsView
		{
			get { return itemsView; }
			internal set { itemsView = value; OnPropertyChanged("ItemsView"); }
		}

		public SolutionListItemVM SelectedSolution
		{
			get { return this.selectedSolution; }
			set
			{
				this.selectedSolution = value;
				this.OnPropertyChanged("SelectedSolution");
				this.ApplyDesignSolutionCmd.RaiseCanExecuteChanged();
			}
		}

		public DelegateCommand ApplyDesignSolutionCmd { get; }

		#endregion

		#region Private methods

		/// <summary>
		/// Replaces ItemsView with a new default view over a freshly built array. The per-type
		/// counters feed only the ProposeEvent log entry.
		/// </summary>
		private void ApplyFilter(ConTypology requiredTopology)
		{
			Stopwatch timer = Stopwatch.StartNew();
			ideaLogger.LogDebug("ApplyFilter start.");

			ideaLogger.LogInformation($"Running Propose function for topology '{requiredTopology}'...");
			IEnumerable<IConDesignItem> lst = myProposer.ProposeItems(new ProposalPreferences
			{
				RequiredTypology = requiredTopology,
			});

			IEnumerable<SolutionListItemVM> filteredDesignItems = null;

			ideaLogger.LogDebug($"Obtained {lst.Count()} items from Propose for topology '{requiredTopology}'.");

			int privateSet = 0;
			int companySet = 0;
			int ideaSet = 0;

			// The projection runs on a thread-pool task while the caller blocks on Wait until
			// ToArray completes. As a result, filteredDesignItems and the counters are filled
			// before they are read below. Each picture is fetched by blocking on the repository's
			// async call.
			Task.Run(() =>
			{
				// Get items
				filteredDesignItems = lst
					.Select(item =>
					{
						ideaLogger.LogTrace($"Processing item with id = '{item.ConDesignItemId}', name = '{item.Name}', picture id = '{item.PictureId}'...");
						byte[] img = myConDesignRepository.GetPictureAsync(item.ConDesignItemId).Result;
						ConDesignSet set = myProposer.GetDesignSet(item.ConDesignSetId);
						SolutionListItemVM itemVM = new SolutionListItemVM(item, img, set);

						// Items whose set has any other type are wrapped but not counted.
						switch (itemVM.DesignSet.Type)
						{
							case ConDesignSetType.Company:
								companySet++;
								break;
							case ConDesignSetType.Private:
								privateSet++;
								break;
							case ConDesignSetType.Idea:
								ideaSet++;
								break;
						}

						return itemVM;
					})
					.ToArray();
			}).Wait();

			ideaLogger.LogEventInformation(new ProposeEvent(filteredDesignItems.Count(), ideaSet, companySet, privateSet));

			// The Filter delegate reads CDSSelection and FilterBar each time it runs, so later
			// Refresh calls apply the current settings without rebuilding the view.
			ItemsView = CollectionViewSource.GetDefaultView(filteredDesignItems);
			ItemsView.Filter = (i) => FilterItem(i);
			ItemsView.MoveCurrentToFirst();
			SelectedSolution = ItemsView.CurrentItem as SolutionListItemVM;
			timer.Stop();
			ideaLogger.LogDebug("ApplyFilter end. Elapsed {Elapsed} ms.", new object[] { timer.ElapsedMilliseconds });
		}

		/// <summary>
		/// The set checks run first and can only reject. If full text is non-empty, it alone then
		/// decides, by a case-insensitive substring match on Name, and the connection-type flags
		/// are ignored. Otherwise the item passes only if an enabled flag matches its ConType. For
		/// example, with empty text, Bolted on and Welded off, an item whose ConType has only the
		/// Welded bit is rejected.
		/// </summary>
		private bool FilterItem(object i)
		{
			SolutionListItemVM item = i as SolutionListItemVM;
			if (item == null)
			{
				return false;
			}

			if (!CDSSelection.IdeaSet)
			{
				if (item.DesignSetID.Equals(IdeaSetGuid))
				{
					return false;
				}
			}

			if (!CDSSelection.PrivateSet)
			{
				if (!item.DesignSetID.Equals(IdeaSetGuid))
					if (item.DesignSet.Type == ConDesignSetType.Private)
					{
						return false;
					}
			}

			if (!CDSSelection.CompanySet)
			{
				if (!item.DesignSetID.Equals(IdeaSetGuid))
					if (item.DesignSet.Type == ConDesignSetType.Company)
					{
						return false;
					}
			}

			if (!string.IsNullOrEmpty(this.FilterBar.FullText))
			{
				// A null Name makes the lifted comparison null >= 0, which evaluates to false, so
				// the item is rejected.
				return item.Name?.IndexOf(this.FilterBar.FullText, StringComparison.InvariantCultureIgnoreCase) >= 0;
			}

			// Each test is true only when all bits of that ConType value are set in the item's
			// ConType.
			bool bolted = (item.ConType & ConType.Bolted) == ConType.Bolted;
			bool welded = (item.ConType & ConType.Welded) == ConType.Welded;
			bool CCWBC = (item.ConType & ConType.CCWBC) == ConType.CCWBC;
			bool Anchoring = (item.ConType & ConType.Anchoring) == ConType.Anchoring;

			if (this.FilterBar.Cleat & CCWBC)
			{
				return true;
			}

			if (this.FilterBar.Anchoring & Anchoring)
			{
				return true;
			}

			if (this.FilterBar.Bolted && bolted)
			{
				return true;
			}

			if (this.FilterBar.Welded && welded)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// The callback passed last resets the filter bar's typology selection to a new empty
		/// ConTypology. When it runs is decided by whoever supplied onApply.
		/// </summary>
		private void OnApplyDesignSolutionCmd()
		{
			ideaLogger.LogEventInformation(new NavigationClickEvent("Apply template to the partial typology selection", "button"), "Connection design proposer");

			if (SelectedSolution != null)
			{
				myOnApply?.Invoke(this.SelectedSolution.GetItem(), this.FilterBar.GetModel().RequiredTypology, selectedSolution.Name, () => { this.FilterBar.TypologySelection.SelectedTypology = new ConTypology(); });
			}
		}

		/// <summary>
		/// Both a chosen list item and a non-null selected typology are required.
		/// </summary>
		private bool CanApplyDesignSolutionCmd()
		{
			return SelectedSolution != null && FilterBar.TypologySelection.SelectedTypology != null;
		}

		/// <summary>
		/// Unsubscribes from both sources, so their event lists stop referencing this instance. It
		/// then disposes the filter bar and drops its references, and disposedValue makes repeat
		/// calls do nothing.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!disposedValue)
			{
				if (disposing)
				{
					this.FilterBar.PropertyChanged -= this.FilterBar_PropertyChanged;
					this.FilterBar.Dispose();
					this.FilterBar = null;
					this.CDSSelection.PropertyChanged -= this.FilterBar_PropertyChanged;
					this.CDSSelection = null;
					this.myOnApply = null;
				}

				disposedValue = true;
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion
	}
}
