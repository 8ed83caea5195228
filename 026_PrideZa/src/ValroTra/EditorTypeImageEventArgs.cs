namespace ValroTra
{
	/// <summary>A holder of the project service: Releases the error reporter's layout.</summary>
	internal static class EditorTypeImageEventArgs
	{
		internal static void ToggleVector(SolutionLayout layout)
		{
			layout.Dispose();
		}
	}
}
