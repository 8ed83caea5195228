/*
 * Backs the loads page of a staged section-extreme check. It casts the selected section to
 * StagedSectionExtreme and builds one InputLoadStagedVM row for each combination and load kind
 * over that section's shared loads object. Each variable row is handed its permanent row, so the
 * two share one Use flag. Loads returns the rows to show for the project's code and check options,
 * and CheckLimitations builds fresh limitation rows on every read. Edit, BeginMultiEdit and
 * EndMultiEdit raise change notifications on the loads object, and these are held back during a
 * multi-edit until it ends.
 */
using GALVENO.Analysis;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Concrete.ServicePoint;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Classs for loads page of Staged section extreme input rectangle form
	/// </summary>
	public class InputLoadStagedSectionExtremeControlVM
	{
		ISingleCheckSection selectedSingleCheckSection;
		InputLoadsStagedSectionExtreme loads;
		SingleCheckViewModel viewModel;
		/// <summary>
		/// Stored only to be handed back through LcsRotation.
		/// </summary>
		double lcsRotation;
		/// <summary>
		/// While false, Edit raises no notification; BeginMultiEdit clears it and EndMultiEdit sets
		/// it again.
		/// </summary>
		bool canDeleteResults;
		/// <summary>
		/// Read once from RecalcForcesToCss in the constructor and passed to every row, so changing
		/// that setting later does not affect rows already built.
		/// </summary>
		bool moveForces;

		InputLoadStagedVM fundamentalLoadPermanent;
		InputLoadStagedVM fundamentalLoadVariable;
		InputLoadStagedVM fundamentalPrestress;

		InputLoadStagedVM accidentalLoadPermanent;
		InputLoadStagedVM accidentalLoadVariable;
		InputLoadStagedVM accidentalPrestress;

		InputLoadStagedVM fatigueLoadPermanent;
		InputLoadStagedVM fatigueLoadVariable;
		InputLoadStagedVM fatiguePrestress;

		InputLoadStagedVM fatigueCyclicLoadPermanent;
		InputLoadStagedVM fatigueCyclicLoadVariable;
		InputLoadStagedVM fatigueCyclicPrestress;

		InputLoadStagedVM characteristicLoadPermanent;
		InputLoadStagedVM characteristicLoadVariable;
		InputLoadStagedVM characteristicPrestress;

		InputLoadStagedVM frequentLoadPermanent;
		InputLoadStagedVM frequentLoadVariable;
		InputLoadStagedVM frequentPrestress;

		InputLoadStagedVM quasiPermanentLoadPermanent;
		InputLoadStagedVM quasiPermanentLoadVariable;
		InputLoadStagedVM quasiPermanentPrestress;

		InputLoadStagedVM fireResistanceLoadPermanent;
		InputLoadStagedVM fireResistanceLoadVariable;
		InputLoadStagedVM fireResistancePrestress;

		/// <summary>
		/// Initializes a new instance of the <see cref="InputLoadStagedSectionExtremeControlVM"/> class.
		/// </summary>
		/// <param name="selectedSingleCheckSection">selected single check section</param>
		/// <param name="viewModel">view model</param>
		/// <param name="lcsRotation">local coordinate system rotation</param>
		public InputLoadStagedSectionExtremeControlVM(ISingleCheckSection selectedSingleCheckSection, SingleCheckViewModel viewModel, double lcsRotation)
		{
			this.selectedSingleCheckSection = selectedSingleCheckSection;
			// The direct cast throws if the section is not a StagedSectionExtreme. Every row below
			// reads from and writes to this same loads object.
			this.loads = ((StagedSectionExtreme)selectedSingleCheckSection).LoadingInSection;
			this.viewModel = viewModel;
			this.lcsRotation = lcsRotation;
			// Notifications are on until a multi-edit begins.
			this.canDeleteResults = true;
			this.moveForces = viewModel.Project.ResultPresentationSetting.RecalcForcesToCss;

			// Each permanent row is built before its variable row, because the variable row takes
			// the permanent row as its dependency and forwards Use to it.
			this.fundamentalLoadPermanent = new InputLoadStagedVM(this.loads, CombinationType.Fundamental, LoadType.Permanent, this.moveForces);
			this.fundamentalLoadVariable = new InputLoadStagedVM(this.loads, CombinationType.Fundamental, LoadType.Variable, this.fundamentalLoadPermanent, this.moveForces);
			// Prestress rows get no dependency. Their own Use field starts false, because the row
			// constructor reads a Use flag only for permanent rows.
			this.fundamentalPrestress = new InputLoadStagedVM(this.loads, CombinationType.Fundamental, LoadType.Prestress, this.moveForces);

			this.accidentalLoadPermanent = new InputLoadStagedVM(this.loads, CombinationType.Accidental, LoadType.Permanent, this.moveForces);
			this.accidentalLoadVariable = new InputLoadStagedVM(this.loads, CombinationType.Accidental, LoadType.Variable, this.accidentalLoadPermanent, this.moveForces);
			this.accidentalPrestress = new InputLoadStagedVM(this.loads, CombinationType.Accidental, LoadType.Prestress, this.moveForces);

			this.fatigueLoadPermanent = new InputLoadStagedVM(this.loads, CombinationType.Fatigue, LoadType.Permanent, this.moveForces);
			this.fatigueLoadVariable = new InputLoadStagedVM(this.loads, CombinationType.Fatigue, LoadType.Variable, this.fatigueLoadPermanent, this.moveForces);
			this.fatiguePrestress = new InputLoadStagedVM(this.loads, CombinationType.Fatigue, LoadType.Prestress, this.moveForces);

			// These rows read and write UseFatigue, the same loads flag as the fatigue rows above.
			this.fatigueCyclicLoadPermanent = new InputLoadStagedVM(this.loads, CombinationType.FatigueCyclic, LoadType.Permanent, this.moveForces);
			this.fatigueCyclicLoadVariable = new InputLoadStagedVM(this.loads, CombinationType.FatigueCyclic, LoadType.Variable, this.fatigueCyclicLoadPermanent, this.moveForces);
			this.fatigueCyclicPrestress = new InputLoadStagedVM(this.loads, CombinationType.FatigueCyclic, LoadType.Prestress, this.moveForces);

			this.characteristicLoadPermanent = new InputLoadStagedVM(this.loads, CombinationType.Characteristic, LoadType.Permanent, this.moveForces);
			this.characteristicLoadVariable = new InputLoadStagedVM(this.loads, CombinationType.Characteristic, LoadType.Variable, this.characteristicLoadPermanent, this.moveForces);
			this.characteristicPrestress = new InputLoadStagedVM(this.loads, CombinationType.Characteristic, LoadType.Prestress, this.moveForces);

			this.frequentLoadPermanent = new InputLoadStagedVM(this.loads, CombinationType.Frequent, LoadType.Permanent, this.moveForces);
			this.frequentLoadVariable = new InputLoadStagedVM(this.loads, CombinationType.Frequent, LoadType.Variable, this.frequentLoadPermanent, this.moveForces);
			this.frequentPrestress = new InputLoadStagedVM(this.loads, CombinationType.Frequent, LoadType.Prestress, this.moveForces);

			this.quasiPermanentLoadPermanent = new InputLoadStagedVM(this.loads, CombinationType.QuasiPermanent, LoadType.Permanent, this.moveForces);
			this.quasiPermanentLoadVariable = new InputLoadStagedVM(this.loads, CombinationType.QuasiPermanent, LoadType.Variable, this.quasiPermanentLoadPermanent, this.moveForces);
			this.quasiPermanentPrestress = new InputLoadStagedVM(this.loads, CombinationType.QuasiPermanent, LoadType.Prestress, this.moveForces);

			// Fire-resistance rows are always built, but Loads shows them only when the project
			// enables the fire-resistance check.
			this.fireResistanceLoadPermanent = new InputLoadStagedVM(this.loads, CombinationType.FireResistance, LoadType.Permanent, this.moveForces);
			this.fireResistanceLoadVariable = new InputLoadStagedVM(this.loads, CombinationType.FireResistance, LoadType.Variable, this.fireResistanceLoadPermanent, this.moveForces);
			this.fireResistancePrestress = new InputLoadStagedVM(this.loads, CombinationType.FireResistance, LoadType.Prestress, this.moveForces);
		}

		/// <summary>
		/// Gets reinforced section
		/// </summary>
		public IReinforcedSection ReinfSection
		{
			get { return this.selectedSingleCheckSection.ReinfSection; }
		}

		/// <summary>
		/// Gets local coordinate system rotation
		/// </summary>
		public double LcsRotation
		{
			get { return this.lcsRotation; }
		}

		/// <summary>
		/// Gets setup presenter
		/// </summary>
		public SetupPresenter SetupPresenter
		{
			// Returns the same settings object whose RecalcForcesToCss value was captured into
			// moveForces.
			get { return this.viewModel.Project.ResultPresentationSetting; }
		}

		/// <summary>
		/// Gets the boolean value to enable force table
		/// </summary>
		public bool EnableForceTable
		{
			// The force table is enabled only for a standalone section, as reported by the view
			// model.
			get { return this.viewModel.IsStandAloneRCS; }
		}

		/// <summary>
		/// Gets member type
		/// </summary>
		public MemberType MemberType
		{
			// Throws if CheckMember does not implement IMemberAttributes.
			get { return ((IMemberAttributes)this.selectedSingleCheckSection.CheckMember).GetAttribute<IConcreteMemberData>().MemberType; }
		}

		/// <summary>
		/// Gets reference point
		/// </summary>
		public Point ReferencePoint
		{
			get
			{
				// Without a loads object, the default Point at (0,0) is returned.
				if (this.loads == null)
					return new Point();
				else
					return this.loads.ReferencePoint;
			}
		}

		/// <summary>
		/// Gets list of all loads
		/// </summary>
		public object[] Loads
		{
			// Builds a new array on each read, and the order of the Add calls is the display
			// order. Example: EN with the fatigue and fire checks off gives 15 rows (fundamental,
			// accidental, characteristic, frequent and quasi-permanent, three rows each); with
			// both checks on it gives 24. GFRP always gives the same 15 rows. Any other code gives
			// an empty array.
			get
			{
				List<InputLoadStagedVM> allLoads = new List<InputLoadStagedVM>();
				switch (viewModel.Project.ProjectData.Code)
				{
					case CountryCode.EN:
						allLoads.Add(this.fundamentalLoadPermanent);
						allLoads.Add(this.fundamentalLoadVariable);
						allLoads.Add(this.fundamentalPrestress);
						allLoads.Add(this.accidentalLoadPermanent);
						allLoads.Add(this.accidentalLoadVariable);
						allLoads.Add(this.accidentalPrestress);

						// The as cast yields null when the code-dependent data is not
						// IProjectDataEc, and then the six fatigue rows are left out.
						var projectDataEc = viewModel.Project.ProjectData.CodeDependentData as CI.ProjectData.IProjectDataEc;
						var projectData = viewModel.Project.ProjectData;
						if (projectDataEc != null && projectDataEc.FatigueCheck)
						{
							allLoads.Add(this.fatigueLoadPermanent);
							allLoads.Add(this.fatigueLoadVariable);
							allLoads.Add(this.fatiguePrestress);

							allLoads.Add(this.fatigueCyclicLoadPermanent);
							allLoads.Add(this.fatigueCyclicLoadVariable);
							allLoads.Add(this.fatigueCyclicPrestress);
						}

						allLoads.Add(this.characteristicLoadPermanent);
						allLoads.Add(this.characteristicLoadVariable);
						allLoads.Add(this.characteristicPrestress);

						allLoads.Add(this.frequentLoadPermanent);
						allLoads.Add(this.frequentLoadVariable);
						allLoads.Add(this.frequentPrestress);

						allLoads.Add(this.quasiPermanentLoadPermanent);
						allLoads.Add(this.quasiPermanentLoadVariable);
						allLoads.Add(this.quasiPermanentPrestress);
						// The fire option is read from the general project data, not from the
						// EC-specific data used for fatigue.
						if (projectData != null && projectData.FireResistanceCheck)
						{
							allLoads.Add(fireResistanceLoadPermanent);
							allLoads.Add(fireResistanceLoadVariable);
							allLoads.Add(fireResistancePrestress);
						}

						break;
					case CountryCode.GFRP:
						allLoads.Add(this.fundamentalLoadPermanent);
						allLoads.Add(this.fundamentalLoadVariable);
						allLoads.Add(this.fundamentalPrestress);
						allLoads.Add(this.accidentalLoadPermanent);
						allLoads.Add(this.accidentalLoadVariable);
						allLoads.Add(this.accidentalPrestress);
						allLoads.Add(this.characteristicLoadPermanent);
						allLoads.Add(this.characteristicLoadVariable);
						allLoads.Add(this.characteristicPrestress);

						allLoads.Add(this.frequentLoadPermanent);
						allLoads.Add(this.frequentLoadVariable);
						allLoads.Add(this.frequentPrestress);

						allLoads.Add(this.quasiPermanentLoadPermanent);
						allLoads.Add(this.quasiPermanentLoadVariable);
						allLoads.Add(this.quasiPermanentPrestress);

						break;
				}
				// The rows are returned as an object array for binding.
				return allLoads.Cast<object>().ToArray();
			}
		}

		/// <summary>
		/// Gets enable limitation check
		/// </summary>
		public bool EnableLimitationCheck
		{
			// Delegates to the view model's operations object on every read.
			get { return this.viewModel.viewModelOperations.EnableLimitationCheck(); }
		}

		/// <summary>
		/// Gets list of limitation checks
		/// </summary>
		public object[] CheckLimitations
		{
			get
			{
				// New row objects are made on each read, one each for the Fundamental and
				// Accidental combinations. These are the only combinations that
				// CheckLimitationStageVM maps to loads properties.
				return new List<CheckLimitationStageVM>()
				{
					new CheckLimitationStageVM(this.loads, CombinationType.Fundamental),
					new CheckLimitationStageVM(this.loads, CombinationType.Accidental),
				}.Cast<object>().ToArray();
			}
		}

		/// <summary>
		/// Passes a null property name, which by INotifyPropertyChanged convention signals that all
		/// properties changed. The call is suppressed between BeginMultiEdit and EndMultiEdit.
		/// </summary>
		internal void Edit()
		{
			if (this.canDeleteResults)
				this.loads.NotifyPropertyChanged(null);
		}

		/// <summary>
		/// Calls do not nest: one EndMultiEdit turns notifications back on after any number of
		/// BeginMultiEdit calls.
		/// </summary>
		internal void BeginMultiEdit()
		{
			this.canDeleteResults = false;
		}

		/// <summary>
		/// Always raises a single notification for the whole batch, even if no Edit was called in
		/// between.
		/// </summary>
		internal void EndMultiEdit()
		{
			this.canDeleteResults = true;
			this.loads.NotifyPropertyChanged(null);
		}
	}
}
