namespace GALVENO.Results
{
	/// <summary>
	/// Holder that marks a result file reader open or closed.
	/// </summary>
	internal static class ShellExecuteERR
	{
		internal static void MessageError(RFEMFiles files, bool open)
		{
			files.IsOpen = open;
		}
	}
}
