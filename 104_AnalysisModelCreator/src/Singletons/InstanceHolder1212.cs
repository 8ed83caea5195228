using GALVENO.StructModel.Libraries.Material.ECEN;

namespace Singletons
{
	/// <summary>Holder of 104's material diagrams (StructuralAnalysisDispatch.MaterialDiagrams): the steel's yield strength.</summary>
	internal static partial class InstanceHolder1212
	{
		internal static double Invoke(IMatSteelECEN material)
		{
			return material.fy;
		}
	}
}
