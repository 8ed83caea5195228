using GALVENO.StructModel;

namespace ValroTra
{
	/// <summary>A holder of the project service: The indexes of a structural model.</summary>
	internal static class StubOptionsImageEventArgs
	{
		// What it stands for is in no file (the model's StructModelIndexes, which 065's proxy and 112 name): null.
		public static IStructModelIndexes ToggleVector(IStructuralModel model)
		{
			return null;
		}
	}
}
