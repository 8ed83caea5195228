using System;

namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>
	/// Structural steel whose strengths do not depend on the thickness; a code's steel reduces them
	/// for thick parts.
	/// </summary>
	[Serializable]
	public class MaterialSteel : Material, IMatSteel
	{
		public double fy { get; set; }

		public double fu { get; set; }

		public MaterialStressStrainCurve StressStrainCurve { get; set; }

		public virtual double GetFy(double thickness)
		{
			return fy;
		}

		public virtual double GetFu(double thickness)
		{
			return fu;
		}
	}
}
