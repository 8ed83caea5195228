using System.Collections.Generic;
using System.Windows;
using CI.Geometry2D;
using SyneLin.GeometricItems;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// Helpers that the DRD library commands and material items share.
	/// </summary>
	public static class LibCmdTools
	{
		// The concrete item's default softening coefficients L1, L2 and L3 (its define and
		// DRDEditor's default material data) and the strain stations at which the editor draws
		// the curve that they give.
		private const double DefaultCoeffSoftening1 = 0.95;
		private const double DefaultCoeffSoftening2 = 75.0;
		private const double DefaultCoeffSoftening3 = 1.0;
		private static readonly IList<double> SofteningStrains = new List<double> { 0.0, 0.0006, 0.001, 0.002, 0.004, 0.006, 0.008, 0.012, 0.018, 0.024, 0.04, 0.08, 0.1, 0.2, 0.4 };

		/// <summary>
		/// The user's softening graph that a new concrete material starts with: the curve of the
		/// default coefficients at the editor's strain stations, stored as the user's points are,
		/// as divisors (L1 + L2 * strain, not below 1 / L3).
		/// </summary>
		public static Polyline GetDefaultConcreteSofteningPolyline()
		{
			PolyLine2D polyLine = null;
			foreach (double strain in SofteningStrains)
			{
				double divisor = System.Math.Max(DefaultCoeffSoftening1 + DefaultCoeffSoftening2 * strain, 1 / DefaultCoeffSoftening3);
				if (polyLine == null)
				{
					polyLine = new PolyLine2D() { StartPoint = new Point(strain, divisor) };
				}
				else
				{
					polyLine.Segments.Add(new LineSegment2D(new Point(strain, divisor)));
				}
			}

			return Geometry2DConvertor.Convert(polyLine);
		}
	}
}
