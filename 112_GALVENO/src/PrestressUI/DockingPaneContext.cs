namespace GALVENO.PrestressUI
{
	internal sealed class DockingPaneContext
	{
		protected internal static readonly DockingPaneContext nameHandle;
	}
}
