using GALVENO.StructModel;

namespace ValroTra
{
	/// <summary>A holder of the project service: The versions that a structural model keeps by name.</summary>
	internal static class CommandStreamImageEventArgs
	{
		public static ModelVersions ToggleVector(IStructuralModel model)
		{
			return model.Versions;
		}
	}
}
