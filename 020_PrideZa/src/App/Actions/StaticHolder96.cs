using GALVENO.StructModel.Structure;

namespace App.Actions
{
	/// <summary>
	/// The geometry of the substructure, which holds its two member lists.
	/// </summary>
	internal static class StaticHolder96
	{
		internal static ISubStructureGeometry Invoke(ISubStructure subStructure) => subStructure.Geometry;
	}
}
