namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// The section properties of a cross-section (SI units), about its centroid: x and y are the
	/// axes of the section's plane, 1 and 2 its principal axes.
	/// </summary>
	public interface ICssCharacteristics
	{
		/// <summary>Area.</summary>
		double A { get; }

		/// <summary>Shear areas in the principal directions.</summary>
		double Av1 { get; }

		double Av2 { get; }

		/// <summary>Position of the centroid.</summary>
		double Cgx { get; }

		double Cgy { get; }

		/// <summary>Second moments of area about the centroidal axes x and y.</summary>
		double Ix { get; }

		double Iy { get; }

		/// <summary>Second moments of area about the principal axes.</summary>
		double I1 { get; }

		double I2 { get; }

		/// <summary>Angle of the principal axis 1 from the axis x, in radians.</summary>
		double Alpha { get; }

		/// <summary>Torsional constant and warping constant.</summary>
		double It { get; }

		double Iw { get; }

		/// <summary>First moments of area about the axes x and y through the origin.</summary>
		double Sx { get; }

		double Sy { get; }

		/// <summary>Radii of gyration.</summary>
		double Rgx { get; }

		double Rgy { get; }

		/// <summary>Elastic section moduli about the principal axes.</summary>
		double Wel1 { get; }

		double Wel2 { get; }

		/// <summary>Plastic section moduli about the principal axes.</summary>
		double Wpl1 { get; }

		double Wpl2 { get; }

		/// <summary>Position of the shear centre.</summary>
		double x0 { get; }

		double y0 { get; }

		/// <summary>Surface to paint per unit length (the perimeter).</summary>
		double PaintingSurface { get; }
	}
}
