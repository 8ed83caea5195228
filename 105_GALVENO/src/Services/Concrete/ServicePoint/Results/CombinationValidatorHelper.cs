using System.Collections.Generic;
using System.Linq;
using GALVENO.Analysis;

namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// Reads a check's <c>NotInputCombinations</c>: the kinds of combination the check needs, each
	/// marked true where no combination of that kind was input.
	/// </summary>
	public static class CombinationValidatorHelper
	{
		/// <summary>Whether no combination of any kind the check needs was input.</summary>
		public static bool AreAllCombinationsNull(IDictionary<CombinationType, bool> notInputCombinations)
		{
			return notInputCombinations != null && notInputCombinations.Count > 0 && notInputCombinations.Values.All(v => v);
		}

		/// <summary>Whether no fundamental ULS combination was input.</summary>
		public static bool IsFundamentalNull(IDictionary<CombinationType, bool> notInputCombinations)
		{
			return IsNull(notInputCombinations, CombinationType.ULSFundamental);
		}

		/// <summary>Whether no quasi-permanent combination was input.</summary>
		public static bool IsQuasiPermanentNull(IDictionary<CombinationType, bool> notInputCombinations)
		{
			return IsNull(notInputCombinations, CombinationType.QuasiPermanent);
		}

		private static bool IsNull(IDictionary<CombinationType, bool> notInputCombinations, CombinationType combinationType)
		{
			return notInputCombinations != null && notInputCombinations.TryGetValue(combinationType, out bool notInput) && notInput;
		}
	}
}
