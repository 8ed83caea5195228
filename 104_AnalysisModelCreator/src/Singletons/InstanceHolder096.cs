using GALVENO.StructModel.Libraries.Material.ECEN;

namespace Singletons
{
	/// <summary>Holder of 104's material diagrams (StructuralAnalysisDispatch.MaterialDiagrams): the reinforcement's yield strength where no settings reduce it.</summary>
	internal static partial class InstanceHolder096
	{
		internal static double Invoke(IMatReinforcementECEN material)
		{
			return material.Fyk;
		}
	}
}
