namespace ValroTra
{
	/// <summary>A holder of the project service: Whether two values are equal.</summary>
	internal static class ServerLoaderImageEventArgs
	{
		public static bool ToggleVector(object objA, object objB)
		{
			return object.Equals(objA, objB);
		}
	}
}
