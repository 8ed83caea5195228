using GALVENO.StructModel;

namespace ValroTra
{
	/// <summary>A holder of the project service: Reads a version of the model by its name, when it is there.</summary>
	internal static class LineTableImageEventArgs
	{
		public static bool ToggleVector(ModelVersions versions, string name, out int version)
		{
			return versions.TryGetVersion(name, out version);
		}
	}
}
