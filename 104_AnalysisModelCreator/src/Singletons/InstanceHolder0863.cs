using GALVENO.StructModel.Libraries.Material.ECEN;

namespace Singletons
{
	/// <summary>Holder of 104's material diagrams (StructuralAnalysisDispatch.MaterialDiagrams): the nominal ultimate strain of the concrete's parabolic diagram (εcu1, as 104's .ModelPopulation draws it).</summary>
	internal static partial class InstanceHolder0863
	{
		internal static double Invoke(IMatConcreteECEN material)
		{
			return material.GetEcu1();
		}
	}
}
