using GALVENO.StructModel.Libraries.Material.ECEN;

namespace Singletons
{
	/// <summary>Holder of 104's material diagrams (StructuralAnalysisDispatch.MaterialDiagrams): the ratio of the reinforcement's tensile strength to its yield strength (the inclined branch's rise).</summary>
	internal static class InstanceHolder0972
	{
		internal static double Invoke(IMatReinforcementECEN material)
		{
			return material.CoeffFtkByFyk;
		}
	}
}
