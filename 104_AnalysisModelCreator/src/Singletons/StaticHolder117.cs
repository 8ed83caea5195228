using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.ECEN;

namespace Singletons
{
	/// <summary>Holder of 104's material diagrams (StructuralAnalysisDispatch.MaterialDiagrams): the concrete's diagram kind.</summary>
	internal static partial class StaticHolder117
	{
		internal static ConcDiagramType Invoke(IMatConcreteECEN material)
		{
			return material.DiagramType;
		}
	}
}
