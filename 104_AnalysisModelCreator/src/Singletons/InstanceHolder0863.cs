using GALVENO.StructModel.Libraries.Material.ECEN;

namespace Singletons
{
	/// <summary>Holder of 104's material diagrams (StructuralAnalysisDispatch.11): the ultimate strain of the concrete's parabola-rectangle diagram.</summary>
	internal static partial class InstanceHolder0863
	{
		internal static double Invoke(IMatConcreteECEN material)
		{
			return material.EpsCu2;
		}
	}
}
