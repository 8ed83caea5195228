using GALVENO.StructModel.Libraries.Material.ECEN;

namespace Singletons
{
	/// <summary>Holder of 104's material diagrams (StructuralAnalysisDispatch.MaterialDiagrams): the reinforcement's design yield strength: its yield strength over the partial safety factor.</summary>
	internal static class SingletonHolder0605
	{
		internal static double Invoke(IMatReinforcementECEN material, double gamma)
		{
			return material.Fyk / gamma;
		}
	}
}
