using System.Windows;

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
	}
}
