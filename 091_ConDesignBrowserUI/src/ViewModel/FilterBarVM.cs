/*
 * Holds the design browser's filter-bar state. The connection-type flags and the code write
 * straight into a ProposalPreferences model, and GetModel hands out that same model. Full text and
 * the icon visibilities live only here. Topology chooses where the required typology comes from
 * (the typology given at construction, the live selection, or none) and keeps the 3D scene and the
 * command visibilities in step. While the filter is Selection, changes to the selection's
 * SelectedTypology are followed.
 */
using PrideZa.ConDesignProposer.Common;
using PrideZa.Diagnostics;
using Prism.Commands;
using System;
using System.ComponentModel;
using System.Windows;

namespace ConDesignBrowserUI.ViewModel
{
	public class FilterBarVM : CI.Common.NotifyPropertyChangedImpl, IDisposable
	{
		#region Static fields

		private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("condesignproposer.ui.filterbar", LoggerCreationOptions.None);

		#endregion

		#region Fields

		private string _fullText;
		/// <summary>
		/// The delete icon starts Hidden, but searchIconVisibility starts at the enum default,
		/// Visible, until FullText is first set.
		/// </summary>
		private Visibility _deleteIconVisibility = Visibility.Hidden;

		private readonly ConTypology myCurrentTopology;
		private string myCurrentCode;

		private ProposalPreferences myModel;
		private IConTypologySelection mySelection;
		private TopologyFilter myTopologyFilter;
		private Visibility searchIconVisibility;
		private bool disposedValue;

		#endregion

		#region Public constructors

		/// <summary>
		/// The constructor subscribes to selection changes at once, so Dispose is what detaches the
		/// handler. The starting filter is Current when the model's required typology equals
		/// currentTopology by ==, otherwise Any. Selection is never the starting value.
		/// </summary>
		public FilterBarVM(ConTypology currentTopology, ProposalPreferences model, string currentCode, IConTypologySelection selection)
		{
			myCurrentTopology = currentTopology;
			myModel = model;
			myCurrentCode = currentCode;

			mySelection = selection;
			mySelection.PropertyChanged += MySelection_PropertyChanged;

			myTopologyFilter = model.RequiredTypology == currentTopology ? TopologyFilter.Current : TopologyFilter.Any;

			// Clearing goes through the FullText setter, so it also swaps the icons back and
			// raises the notification.
			ClearCommand = new DelegateCommand(() => { this.FullText = string.Empty; });
		}

		public DelegateCommand ClearCommand { get; }

		#endregion

		#region Public properties

		public bool Bolted
		{
			get { return this.myModel.Bolted; }
			set
			{
				ideaLogger.LogDebug($"Setting Bolted filter value to {value}.");
				this.myModel.Bolted = value;
				this.OnPropertyChanged("Bolted");
			}
		}

		public bool Welded
		{
			get { return this.myModel.Welded; }
			set { this.myModel.Welded = value; this.OnPropertyChanged("Welded"); }
		}

		public bool Cleat
		{
			get { return this.myModel.Cleat; }
			set { this.myModel.Cleat = value; this.OnPropertyChanged("Cleat"); }
		}

		public bool Anchoring
		{
			get { return this.myModel.Anchoring; }
			set { this.myModel.Anchoring = value; this.OnPropertyChanged("Anchoring"); }
		}

		/// <summary>
		/// Reads true whenever the model's code has non-whitespace text. Setting it true copies the
		/// code given at construction, so with an empty or whitespace code it still reads false
		/// afterwards.
		/// </summary>
		public bool Code
		{
			get
			{
				if (string.IsNullOrWhiteSpace(this.myModel.Code))
				{
					return false;
				}
				else
				{
					return true;
				}
			}
			set
			{
				ideaLogger.LogDebug($"Setting Code filter value to {value}.");
				this.myModel.Code = value ? myCurrentCode : string.Empty;
				this.OnPropertyChanged("Code");
			}
		}

		public string FullText
		{
			get { return _fullText; }
			set
			{
				// Only a real change updates the icons and notifies. Null and empty both show the
				// search icon, but they still count as different values here.
				if (_fullText != value)
				{
					ideaLogger.LogDebug($"Setting full text filter value to '{value}'.");
					_fullText = value;

					if (string.IsNullOrEmpty(_fullText))
					{
						DeleteIconVisibility = Visibility.Hidden;
						SearchIconVisibility = Visibility.Visible;
					}
					else
					{
						DeleteIconVisibility = Visibility.Visible;
						SearchIconVisibility = Visibility.Hidden;
					}

					OnPropertyChanged("FullText");
				}
			}
		}

		public Visibility SearchIconVisibility
		{
			get
			{
				return this.searchIconVisibility;
			}

			set
			{
				this.searchIconVisibility = value;
				this.OnPropertyChanged("SearchIconVisibility");
			}
		}

		public Visibility DeleteIconVisibility
		{
			get
			{
				return this._deleteIconVisibility;
			}

			set
			{
				this._deleteIconVisibility = value;
				this.OnPropertyChanged("DeleteIconVisibility");
			}
		}

		/// <summary>
		/// Leaving Selection first cancels the running selection command. Current restores the
		/// constructor's typology, Selection copies the live selection's typology, and any other
		/// case clears the typology to null, including Selection with no selection object. The
		/// result is shown in the 3D scene. An exception is logged as a warning and swallowed, and
		/// by then myTopologyFilter may already hold the new value while the notifications were not
		/// raised.
		/// </summary>
		public TopologyFilter Topology
		{
			get { return this.myTopologyFilter; }
			set
			{
				ideaLogger.LogTrace($"Start of Topology filter value change to '{value}'.");
				try
				{
					if (this.myTopologyFilter == TopologyFilter.Selection && value != TopologyFilter.Selection)
					{
						ideaLogger.LogTrace("Executing cancelling selection command.");
						this.TypologySelection?.CancelSelectionCommand?.Execute(null);
					}

					ideaLogger.LogDebug($"Setting Topology filter value to '{value}'.");

					this.myTopologyFilter = value;
					if (value == TopologyFilter.Current)
					{
						ideaLogger.LogDebug($"Setting current typology {myCurrentTopology} as required typology.");
						myModel.RequiredTypology = myCurrentTopology;
					}
					else if (value == TopologyFilter.Selection && this.mySelection != null)
					{
						ideaLogger.LogDebug($"Setting selected typology {mySelection.SelectedTypology} as required typology.");
						myModel.RequiredTypology = mySelection.SelectedTypology;
					}
					else
					{
						ideaLogger.LogDebug($"Clearing required typology.");
						myModel.RequiredTypology = null;
					}

					this.TypologySelection?.PresentIn3DScene(myModel.RequiredTypology);

					this.OnPropertyChanged("Topology");
					this.OnPropertyChanged("SelectionCommandVisibility");
					this.OnPropertyChanged("FinishCommandVisibility");
				}
				catch (Exception exc)
				{
					ideaLogger.LogWarning("Topology filter value change handling failed", exc);
				}
				ideaLogger.LogTrace($"End of Topology filter value change to '{value}'.");
			}
		}

		public IConTypologySelection TypologySelection { get { return this.mySelection; } }

		/// <summary>
		/// Visible only in Selection mode while the selection command can execute.
		/// FinishCommandVisibility is shown in the opposite case, and both collapse when the
		/// command is null.
		/// </summary>
		public Visibility SelectionCommandVisibility
		{
			get
			{
				if (this.mySelection.SelectionCommand?.CanExecute(null) == true && this.Topology == TopologyFilter.Selection)
				{
					return Visibility.Visible;
				}

				return Visibility.Collapsed;
			}
		}

		public Visibility FinishCommandVisibility
		{
			get
			{
				if (this.Topology == TopologyFilter.Selection)
				{
					if (this.mySelection.SelectionCommand?.CanExecute(null) == false)
					{
						return Visibility.Visible;
					}
				}

				return Visibility.Collapsed;
			}
		}

		/// <summary>
		/// Returns the same instance the setters write to, so callers see later changes.
		/// </summary>
		public ProposalPreferences GetModel()
		{
			return this.myModel;
		}

		#endregion

		#region Private methods

		/// <summary>
		/// The typology is copied only in Selection mode, and raising Topology then lets listeners
		/// reload for it. The two visibility notifications fire on every property change of the
		/// selection, not only SelectedTypology.
		/// </summary>
		private void MySelection_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(IConTypologySelection.SelectedTypology) && this.Topology == TopologyFilter.Selection)
			{
				myModel.RequiredTypology = this.mySelection.SelectedTypology;
				this.TypologySelection?.PresentIn3DScene(myModel.RequiredTypology);
				this.OnPropertyChanged("Topology");
			}

			this.OnPropertyChanged("SelectionCommandVisibility");
			this.OnPropertyChanged("FinishCommandVisibility");
		}

		/// <summary>
		/// Detaches from the selection and drops it, and disposedValue makes repeat calls do
		/// nothing.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!disposedValue)
			{
				if (disposing)
				{
					this.mySelection.PropertyChanged -= this.MySelection_PropertyChanged;
					this.mySelection = null;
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
