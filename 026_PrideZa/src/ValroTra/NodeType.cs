namespace ValroTra
{
	/// <summary>A holder of the project service: The value of a flag that may be unknown, false when it is.</summary>
	internal static class NodeType
	{
		public static bool ToggleVector(ref bool? value)
		{
			return value.GetValueOrDefault();
		}
	}
}
