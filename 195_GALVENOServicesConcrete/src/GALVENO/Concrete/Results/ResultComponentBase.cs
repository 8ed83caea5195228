using System.Windows;
using GALVENO.Results.Checks;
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

		public CssCompModelAttribute Attribute => this.CompModelAttribute;

		public int Id { get; set; }

		public int Phase { get; set; } = 1;

		public System.Collections.Generic.IList<GALVENO.Services.Concrete.ServicePoint.Results.IResultCheckPoint> Eps { get; set; }

		public double CheckValue { get; set; }

		public CheckResult Result { get; set; }

		public double IniStrain { get; set; }

		/// <summary>Gets the strain the combination adds to the initial state.</summary>
		public double IncrementStrain => this.Strain - this.IniStrain;

		public double IniStress { get; set; }

		/// <summary>Gets the stress the combination adds to the initial state.</summary>
		public double IncrementStress => this.Stress - this.IniStress;
	}
}
