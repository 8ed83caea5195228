using System.Windows;

namespace StructuralModelTools
{
	/// <summary>
	/// One fibre of a general cross-section read from an imported model: its position in the
	/// section, and the height, width and distance of the empty row it stands for.
	/// </summary>
	public class FibreSettings
	{
		public Point Position { get; set; }

		public double Height { get; set; }

		public double Width { get; set; }

		public double Distance { get; set; }
	}
}
