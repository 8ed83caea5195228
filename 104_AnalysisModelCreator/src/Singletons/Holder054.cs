using GALVENO.StructModel.Libraries.Material.ECEN;

namespace Singletons
{
	/// <summary>Holder of 104's material diagrams (StructuralAnalysisDispatch.MaterialDiagrams): the ultimate strain of the concrete's bilinear diagram.</summary>
	internal static partial class Holder054
	{
		internal static double Invoke(IMatConcreteECEN material)
		{
			return material.GetEcu();
		}
	}
}
