using CI.DataModel;
using GALVENO.StructModel.Loading;
using SyneLin.StructModel.Libraries.ConstructionStage;
using System.Collections.Generic;
using System.Linq;

namespace GALVENO.UI.Services.Prestress
{
	/// <summary>
	///	Represents ViewModel for constrution stage - this class provides MVVM prism pattern
	/// </summary>
	internal class ConstrStageViewModel : CI.Common.NotifyPropertyChangedImpl
	{
		private bool readOnlyConstructionStages;

		#region .ctor

		/// <summary>
		/// Initializes a new instance of the stage.
		/// </summary>
		/// <param name="stage">Contruction stage.</param>
		public ConstrStageViewModel(IConstructionStage stage, bool readOnlyConstructionStages)
		{
			this.Stage = stage;
			this.readOnlyConstructionStages = readOnlyConstructionStages;
		}

		#endregion

		#region public properties

		/// <summary>
		/// Gets a source stage.
		/// </summary>
		public IConstructionStage Stage { get; private set; }

		/// <summary>
		/// Gets a collection of permanent load cases available in current stage.
		/// </summary>
		public IList<ILoadCase> PermanentLoadCases
		{
			get
			{
				// Recomputed from the stage on each read; only permanent direct load cases are
				// listed.
				return this.Stage.LoadCases.Where(lc => lc.LoadType == LoadCaseType.PermanentDirect).ToList();
			}
		}

		/// <summary>
		/// Gets or sets a time of a stage.
		/// </summary>
		public double Time
		{
			get { return this.Stage.Time; }
			set
			{
				// The 1e-10 tolerance stops edits that do not change the time from notifying and
				// clearing results through the parent.
				if (!this.Stage.Time.IsEqual(value, 1e-10))
				{
					this.Stage.Time = value;
					base.OnPropertyChanged("Time");
				}
			}
		}

		/// <summary>
		/// Gets or sets a collection of available load cases that can be assigned to the stage.
		/// </summary>
		public IList<ILoadCase> AvailableLoadCases { get; set; }

		/// <summary>
		/// Gets or sets a collection of available combinations that can be assigned to the stage.
		/// </summary>
		public IList<ICombiInput> AllCombinations { get; set; }

		/// <summary>
		/// Gets a collection of available combinations that can be assigned to the stage.
		/// </summary>
		public IList<ICombiInput> AvailableCombinations
		{
			get
			{
				// Combinations already on the stage are hidden; AllCombinations must be set before
				// this is read.
				return this.AllCombinations.Except(this.Stage.Combinations).ToList();
			}
		}

		/// <summary>
		/// Gets a value whether the stage can be editected.
		/// </summary>
		public bool EnableEditing
		{
			get
			{
				// Previous stages are never editable, whatever the read-only flag says.
				if (this.Stage.Type == StageType.Previous)
				{
					return false;
				}

				// A true value passed as readOnlyConstructionStages enables editing; the parent
				// passes whether EditModel is granted.
				return !this.readOnlyConstructionStages;
			}
		}

		#endregion

		#region public methods

		/// <summary>
		/// Refreshes lis of load cases.
		/// </summary>
		internal void RefreshLoadCases()
		{
			(this.Stage as IPropertyDataChanged).NotifyPropertyChanged("LoadCases");
		}

		/// <summary>
		/// Refreshes lis of combinations.
		/// </summary>
		internal void RefreshCombinations()
		{
			(this.Stage as IPropertyDataChanged).NotifyPropertyChanged("Combinations");
		}

		/// <summary>
		/// Notifies property.
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		internal void NotifyPropertyChanged(string propertyName)
		{
			base.OnPropertyChanged(propertyName);
		}
		#endregion
	}

	
}
