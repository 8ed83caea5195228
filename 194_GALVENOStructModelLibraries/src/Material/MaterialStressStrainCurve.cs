using System;
using System.Collections.Generic;
using System.Windows;

namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>
	/// A user-defined stress-strain diagram of a material: its points (X the strain, Y the stress)
	/// in the order they were given.
	/// </summary>
	[Serializable]
	public class MaterialStressStrainCurve
	{
		/// <summary>
		/// A diagram with no points.
		/// </summary>
		public MaterialStressStrainCurve()
		{
			SigmaStrainPoints = new List<Point>();
		}

		/// <summary>
		/// A diagram of the given points, kept in their order.
		/// </summary>
		public MaterialStressStrainCurve(IEnumerable<Point> sigmaStrainPoints)
		{
			SigmaStrainPoints = new List<Point>(sigmaStrainPoints);
		}

		/// <summary>
		/// The points of the diagram: X the strain, Y the stress.
		/// </summary>
		public List<Point> SigmaStrainPoints { get; }
	}
}
