using GALVENO.StructModel.Libraries.Material.ECEN;

namespace Singletons
{
	/// <summary>Holder of 104's material diagrams (StructuralAnalysisDispatch.MaterialDiagrams): the strain where the concrete's parabola reaches its plateau.</summary>
	internal static class SingletonHolder0842
	{
		internal static double Invoke(IMatConcreteECEN material)
		{
			return material.GetEc();
		}
	}
}
