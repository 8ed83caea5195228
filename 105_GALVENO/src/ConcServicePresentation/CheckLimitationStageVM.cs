/*
 * Wraps the limitation-check setting of one combination of a shared InputLoadsStagedSectionExtreme
 * as a boolean for binding. The constructor copies the check flag and the Use state for the
 * Fundamental or Accidental combination. Setting CheckLimitation converts the boolean to the enum
 * and writes it back to the loads object. Use and CombiType only change local fields.
 */
using GALVENO.Analysis;
using GALVENO.Concrete.SingleCheckProject;

namespace GALVENO.ConcServicePresentation
{
	public class CheckLimitationStageVM
	{
		CheckLimitation checkLimitation;
		CombinationType combinationType;
		bool use;
		InputLoadsStagedSectionExtreme loads;

		public CheckLimitationStageVM(InputLoadsStagedSectionExtreme loads, CombinationType combinationType)
		{
			this.loads = loads;
			this.combinationType = combinationType;
			// For any combination other than Fundamental or Accidental, both fields keep their
			// default values.
			if (combinationType == CombinationType.Fundamental)
			{
				this.checkLimitation = loads.CheckLimitationFundamental;
				this.use = loads.UseFundamental;
			}
			if (combinationType == CombinationType.Accidental)
			{
				this.checkLimitation = loads.CheckLimitationAccidental;
				this.use = loads.UseAccidental;
			}
		}

		public CombinationType CombiType
		{
			get { return this.combinationType; }
			set { this.combinationType = value; }
		}

		public bool Use
		{
			get { return this.use; }
			// Only the local copy changes here; the loads object's Use flags are not written.
			set { this.use = value; }
		}

		public bool CheckLimitation
		{
			get { return this.checkLimitation == GALVENO.Analysis.CheckLimitation.Yes; }
			set
			{
				this.checkLimitation = value ? GALVENO.Analysis.CheckLimitation.Yes : GALVENO.Analysis.CheckLimitation.No;
				// The field is set first because SetCheckLimitationValue copies it into the loads
				// property for the current combination.
				this.SetCheckLimitationValue();
			}
		}

		void SetCheckLimitationValue()
		{
			if (this.combinationType == CombinationType.Fundamental)
				this.loads.CheckLimitationFundamental = this.checkLimitation;
			if (this.combinationType == CombinationType.Accidental)
				this.loads.CheckLimitationAccidental = this.checkLimitation;
		}
	}
}
