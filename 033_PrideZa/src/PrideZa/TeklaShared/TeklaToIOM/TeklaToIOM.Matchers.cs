/*
 * Matches materials during Tekla-to-IOM connection conversion: MaterialFilter checks a
 * reinforcement material against its Tekla material, and SteelMatcher compares a steel against its
 * stored steel.
 */
using SyneLin.OpenModel.Material;
using Holders;

namespace PrideZa.TeklaShared.TeklaToIOM{
	/// <summary>
	/// Methods for conversion of connections between Tekla and IOM
	/// </summary>
	public partial class TeklaToIOM
	{
		private sealed partial class MaterialFilter
		{
			internal bool MatchReinforcement(MatReinforcement reinforcement)
			{
				// When the direct comparison fails, a second comparison is made against a value
				// built from the Tekla material and two resource strings.
				if (!InstanceHolder093.AreEqual(DuskCandle.Invoke(reinforcement), SelfHolder0572.Invoke(TeklaMaterial)))
				{
					return InstanceHolder093.AreEqual(DuskCandle.Invoke(reinforcement), SingletonHolder0592.CheckWithMessage(ResourceStringProvider.GetString(5990), SelfHolder0572.Invoke(TeklaMaterial), ResourceStringProvider.GetString(6019)));
				}

				return true;
			}
		}

		private sealed class SteelMatcher
		{
			public MatSteel steel;

			internal bool MatchSteel(MatSteel other)
			{
				// Both sides pass through the same helper, and the results are compared with ==.
				return SharedHolder082.Invoke(other) == SharedHolder082.Invoke(steel);
			}
		}
	}
}
