using System.Collections.Generic;
using GALVENO.Analysis;

namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>
	/// What an extreme of a section is checked for: its input loads and which limit states are
	/// checked, with the SIA crack limitation of its ULS combinations.
	/// </summary>
	public class SectionExtremeSetup
	{
		private readonly HashSet<CombinationType> checkedStates = new HashSet<CombinationType>();

		/// <summary>Gets the loads of the extreme.</summary>
		public List<InputLoad> InputLoads { get; } = new List<InputLoad>();

		/// <summary>Gets or sets where cracks are limited for the fundamental combination (SIA).</summary>
		public CheckLimitation CrackLimitationLocationULS { get; set; }

		/// <summary>Gets or sets where cracks are limited for the accidental combination (SIA).</summary>
		public CheckLimitation CrackLimitationLocationULSAcc { get; set; }

		/// <summary>Gets whether the limit state is checked.</summary>
		public bool IsChecked(CombinationType combinationType)
		{
			return this.checkedStates.Contains(combinationType);
		}

		public void SetCombinationULS(bool check) => this.Set(CombinationType.ULS, check);

		public void SetCombinationULSAcc(bool check) => this.Set(CombinationType.ULS_ACC, check);

		public void SetCombinationULSFatigue(bool check) => this.Set(CombinationType.ULS_FATIGUE, check);

		public void SetCombinationSLSCharacteristics(bool check) => this.Set(CombinationType.SLS_CHARACTERISTICS, check);

		public void SetCombinationSLSFrequent(bool check) => this.Set(CombinationType.SLS_FREQUENT, check);

		public void SetCombinationSLSQuasiPermament(bool check) => this.Set(CombinationType.SLS_QUASI_PERMANENT, check);

		public void SetCombinationFireResistance(bool check) => this.Set(CombinationType.FIRE_RESISTANCE, check);

		/// <summary>Sets whether the limit state is checked.</summary>
		public void SetCombination(CombinationType combinationType, bool check) => this.Set(combinationType, check);

		private void Set(CombinationType combinationType, bool check)
		{
			if (check)
			{
				this.checkedStates.Add(combinationType);
			}
			else
			{
				this.checkedStates.Remove(combinationType);
			}
		}
	}
}
