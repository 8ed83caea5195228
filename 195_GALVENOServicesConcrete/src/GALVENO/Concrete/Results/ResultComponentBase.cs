using System.Windows;
using GALVENO.Services.Concrete.SectionModel;

namespace GALVENO.Concrete.Results
{
	/// <summary>
	/// The result in one component of a checked section, as the section calculation fills it.
	/// </summary>
	public class ResultComponentBase : IResultComponentBase
	{
		public int PointIndex { get; set; }

		public Point Point2D { get; set; }

		public double Strain { get; set; }

		public double LimStrain { get; set; }

		public double Stress { get; set; }

		public double LimStress { get; set; }

		public CssCompModelAttribute CompModelAttribute { get; set; }
	}
}
