using GALVENO.StructModel.Libraries.Material.ECEN;

namespace Singletons
{
	/// <summary>Holder of 104's material diagrams (StructuralAnalysisDispatch.MaterialDiagrams): the concrete's strength where no settings reduce it (the diagram's plateau).</summary>
	internal static class SingletonHolder0674
	{
		internal static double Invoke(IMatConcreteECEN material)
		{
			return material.eu;
		}
	}
}
