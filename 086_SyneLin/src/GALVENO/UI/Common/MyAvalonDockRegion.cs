namespace GALVENO.UI.Common
{
	/// <summary>
	/// The dock region that the services' bootstrappers register under each of their region names
	/// (the <see cref="AvalonDockRegion"/> they bind to their windows' panes).
	/// </summary>
	public class MyAvalonDockRegion : AvalonDockRegion
	{
	}
}
