using GALVENO.StructModel.Libraries.Material.ECEN;

namespace Singletons
{
	/// <summary>Holder of 104's material diagrams (StructuralAnalysisDispatch.MaterialDiagrams): the exponent of the concrete's parabola.</summary>
	internal static class InstanceHolder1122
	{
		internal static double Invoke(IMatConcreteECEN material)
		{
			return material.GetN();
		}
	}
}
