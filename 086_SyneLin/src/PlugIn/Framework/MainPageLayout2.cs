namespace SyneLin.PlugIn.Framework
{
	/// <summary>
	/// The docking layout under the name MainPageBase gives it: the same layout as MainPage's, kept and
	/// switched the same way.
	/// </summary>
	public class MainPageLayout2 : MainPageLayout
	{
	}
}
