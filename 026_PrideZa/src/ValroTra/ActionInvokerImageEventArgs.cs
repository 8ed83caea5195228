namespace ValroTra
{
	/// <summary>A holder of the project service: The name of a reinforced section, by its unique name.</summary>
	internal static class ActionInvokerImageEventArgs
	{
		// What it stands for is in no file: the name is its key, the unique name as given.
		public static string ToggleVector(string uniqueName)
		{
			return uniqueName;
		}
	}
}
