using System.Windows.Media;

namespace GALVENO.Graph2D
{
	/// <summary>
	/// Delegate holder of the graph settings: the colour that SettingsMultipleGraph2D's axis and
	/// stationing pens start with.
	/// </summary>
	internal static class ASettingsMultipleGraph2D
	{
		// What this holder stands for is in no file: it gives its type's default.
		internal static Color ColorPenAxe()
		{
			return default(Color);
		}
	}
}
