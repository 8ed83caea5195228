namespace ValroTra
{
	/// <summary>A holder of the project service: Joins texts.</summary>
	internal static class DeploymentDictionary
	{
		public static string ToggleVector(string[] values)
		{
			return string.Concat(values);
		}
	}
}
