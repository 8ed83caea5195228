using GALVENO.StructModel.Libraries.Material.ECEN;

namespace Singletons
{
	/// <summary>Holder of 104's material diagrams (StructuralAnalysisDispatch.MaterialDiagrams): the reinforcement's limit strain.</summary>
	internal static class SingletonHolder1382
	{
		internal static double Invoke(IMatReinforcementECEN material)
		{
			return material.Epsuk;
		}
	}
}
