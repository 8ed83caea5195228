namespace ValroTra
{
	/// <summary>A holder of the project service: Enables the error reporter's layout.</summary>
	internal static class DeviceContextImageEventArgs
	{
		internal static void ToggleVector(SolutionLayout layout)
		{
			layout.Enable();
		}
	}
}
