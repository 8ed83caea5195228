using System.Windows.Media;

namespace GALVENO.UI.Common
{
	/// <summary>
	/// The brand's primary colour: the "primaryColor" resource of the dictionaries the program merged
	/// for its brand.
	/// </summary>
	public static class BrandColors
	{
		public static Color PrimaryColor { get; private set; }

		public static void SetPrimaryColor(Color color)
		{
			PrimaryColor = color;
		}
	}
}
