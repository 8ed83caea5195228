namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// The section properties of a cross-section (SI units) beside those of
	/// <see cref="CI.Geometry2D.ICssCharacteristics"/>: 1 and 2 are its principal axes through the centroid.
	/// </summary>
	public interface ICrossSectionCharacteristics : CI.Geometry2D.ICssCharacteristics
	{
		/// <summary>Second moments of area about the principal axes (I1 the larger).</summary>
		double I1 { get; }

		double I2 { get; }

		/// <summary>Angle of the principal axis 1 from the axis x, in radians.</summary>
		double Alpha { get; }

		/// <summary>Elastic section moduli about the principal axes: I over the farthest fibre's distance.</summary>
		double Wel1 { get; }

		double Wel2 { get; }

		/// <summary>Plastic section moduli about the principal axes.</summary>
		double Wpl1 { get; }

		double Wpl2 { get; }

		/// <summary>Surface to paint per unit length: the length of the outlines and openings.</summary>
		double PaintingSurface { get; }
	}
}
