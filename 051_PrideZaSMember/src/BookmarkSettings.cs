using PrideZa.Diagnostics;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's property grids (ReduxPropertyGridViewModelBase): gives the logger of a name.</summary>
	internal static class BookmarkSettings
	{
		internal static IIdeaLogger UpdateDirectory(string name, LoggerCreationOptions options)
		{
			return IdeaDiagnostics.GetLogger(name, options);
		}
	}
}
