using GALVENO.StructModel.Libraries.Material.ECEN;

namespace Singletons
{
	/// <summary>Holder of 104's material diagrams (StructuralAnalysisDispatch.MaterialDiagrams): the concrete's design strength, its strength times the long-term factor over the partial safety factor.</summary>
	internal static partial class InstanceHolder0622
	{
		internal static double Invoke(IMatConcreteECEN material, double alpha, double gamma)
		{
			return material.GetEcuReduced(alpha, gamma);
		}
	}
}
