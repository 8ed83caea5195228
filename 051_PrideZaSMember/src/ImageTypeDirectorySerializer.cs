using System.Windows.Data;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: gives the unit converter of a plate table's column; it takes nothing, and which converter it stands for is in no file, so it gives none.</summary>
	internal static class ImageTypeDirectorySerializer
	{
		internal static IValueConverter UpdateDirectory()
		{
			return null;
		}
	}
}
