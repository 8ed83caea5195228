using GALVENO.StructModel;

namespace ValroTra
{
	/// <summary>A holder of the project service: Sets a version of the model under its name.</summary>
	internal static class ConnectionDictionaryImageEventArgs
	{
		public static void ToggleVector(ModelVersions versions, string name, int version)
		{
			versions.SetVersion(name, version);
		}
	}
}
