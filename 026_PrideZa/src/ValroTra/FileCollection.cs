using GALVENO.StructModel;

namespace ValroTra
{
	/// <summary>A holder of the project service: Rebuilds the indexes of a structural model (a model without indexes has none to rebuild).</summary>
	internal static class FileCollection
	{
		public static void ToggleVector(IStructModelIndexes indexes)
		{
			indexes?.CreateAllIndexes();
		}
	}
}
