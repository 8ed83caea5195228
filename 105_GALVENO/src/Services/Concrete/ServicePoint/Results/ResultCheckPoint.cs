using System.Windows;
using GALVENO.Results.Checks;

namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// A point of a section checked for its strain or stress: where it is, its values and limits,
	/// and how it came out (the check value is the stress or strain over its limit).
	/// </summary>
	public class ResultCheckPoint : IResultCheckPoint
	{
		public int PointIndex { get; set; }

		public Point Point2D { get; set; }

		public double Strain { get; set; }

		public double LimStrain { get; set; }

		public double Stress { get; set; }

		public double LimStress { get; set; }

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
