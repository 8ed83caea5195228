using PrideZa;

namespace ValroTra
{
	/// <summary>A holder of the project service: The working copy of the project's library entities.</summary>
	internal static class QueueFactoryImageEventArgs
	{
		public static string ToggleVector(ProjectLocationInfo location)
		{
			return location.CssFile;
		}
	}
}
