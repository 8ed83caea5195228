using System.Windows;
using GALVENO.Results.Checks;

namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// A checked point of a section: its index and place, its strain and stress, and their limits.
	/// Compression is negative.
	/// </summary>
	public interface IResultCheckPoint
	{
		/// <summary>Gets the number of the point.</summary>
		int PointIndex { get; }

		/// <summary>Gets the point in the section's plane (y, z).</summary>
		Point Point2D { get; }

		double Strain { get; }

		double LimStrain { get; }

		double Stress { get; }

		double LimStress { get; }

		/// <summary>Gets the ratio of the point's stress or strain to its limit.</summary>
		double CheckValue { get; }

		/// <summary>Gets the outcome of the check at the point.</summary>
		CheckResult Result { get; }

		/// <summary>Gets the strain of the initial state (before the load of the combination).</summary>
		double IniStrain { get; }

		/// <summary>Gets the strain the load of the combination adds to the initial state.</summary>
		double IncrementStrain { get; }

		/// <summary>Gets the stress of the initial state (before the load of the combination).</summary>
		double IniStress { get; }

		/// <summary>Gets the stress the load of the combination adds to the initial state.</summary>
		double IncrementStress { get; }
	}
}
