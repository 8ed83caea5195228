using GALVENO.StructModel;

namespace ValroTra
{
	/// <summary>A holder of the project service: Follows a change of the model's versions.</summary>
	internal static class DatabaseQueueImageEventArgs
	{
		// What it stands for is in no file: nothing is done.
		public static void ToggleVector(ModelVersions versions)
		{
		}
	}
}
