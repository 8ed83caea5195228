using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.ECEN;

namespace Singletons
{
	/// <summary>Holder of 104's material diagrams (StructuralAnalysisDispatch.MaterialDiagrams): the reinforcement's diagram kind.</summary>
	internal static class SingletonHolder1252
	{
		internal static ReinfDiagramType Invoke(IMatReinforcementECEN material)
		{
			return material.DiagramType;
		}
	}
}
