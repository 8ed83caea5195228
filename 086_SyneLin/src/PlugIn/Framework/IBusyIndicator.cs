namespace SyneLin.PlugIn.Framework
{
	/// <summary>
	/// The main page's busy indicator as the plug-ins drive it.
	/// </summary>
	public interface IBusyIndicator
	{
		bool IsBusy { get; set; }
	}
}
