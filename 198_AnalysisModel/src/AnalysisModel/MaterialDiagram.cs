using System.Collections.Generic;
using System.Windows;

namespace AnalysisModel
{
	/// <summary>
	/// A stress-strain diagram of the analysis model: its points are (strain, stress).
	/// </summary>
	public class MaterialDiagram : IMaterialDiagram
	{
		public int Id { get; set; }

		public IList<Point> DiagramPoints { get; } = new List<Point>();
	}
}
