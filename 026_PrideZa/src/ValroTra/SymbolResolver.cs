namespace ValroTra
{
	/// <summary>A holder of the project service: Whether the licence gives a feature (by its number).</summary>
	internal static class SymbolResolver
	{
		// What it stands for is in no file: no feature is given (false), the licence's refusal.
		public static bool ToggleVector(int feature)
		{
			return false;
		}
	}
}
