using GALVENO.StructModel.Structure;

namespace App.Actions
{
	/// <summary>
	/// The loading of the substructure.
	/// </summary>
	internal static class SingletonHolder942
	{
		internal static ISubStructureLoading Invoke(ISubStructure subStructure) => subStructure.Loading;
	}
}
