using GALVENO.StructModel.Libraries.Material;

namespace Singletons
{
	/// <summary>Holder of 104's material diagrams (StructuralAnalysisDispatch.MaterialDiagrams): the material's modulus of elasticity.</summary>
	internal static class SingletonHolder0074
	{
		internal static double Invoke(IMaterial material)
		{
			return material.E;
		}
	}
}
