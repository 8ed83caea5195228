namespace ValroTra
{
	/// <summary>A holder of the project service: What the licence refusal's text is made with.</summary>
	internal static class SelectionEventArgsImageEventArgs
	{
		// What it stands for is in no file: null.
		public static object ToggleVector()
		{
			return null;
		}
	}
}
