namespace GALVENO.Services.Setup.Concrete.SIA
{
	/// <summary>
	/// The SIA 262 setup of a concrete project as its callers read and set it: the strut angle of
	/// the shear check (4.3.3), the detailing limits of the bars and links (5.2, 5.5) and the
	/// factors of the effective shear section.
	/// </summary>
	public interface IConcSetupSIA : IConcSetup
	{
		/// <summary>Gets or sets the angle α of the compression struts (radians).</summary>
		double Alpha { get; set; }

		/// <summary>Gets whether the strut angle is optimised (Value1).</summary>
		Setup2Values<bool, double> StrutAngleOptimalization { get; }

		/// <summary>Gets the least mandrel diameter of links: whether it is checked, its multiple of the diameter up to 16 mm and above.</summary>
		Setup3Values<bool, double, double> MinDiameterOfMandrel { get; }

		/// <summary>Gets the greatest spacing of links of a beam: whether it is checked and its multiple of the link's diameter.</summary>
		Setup2Values<bool, double> MaxShearReinfDistBeam { get; }

		/// <summary>Gets the least clear distance of longitudinal bars: whether it is checked, its multiples of the bar's and the aggregate's diameter and its least value (m).</summary>
		Setup4Values<bool, double, double, double> MinLongReinfDist { get; }

		/// <summary>Gets the factors of the effective shear section that the user gives (Value1, Value2).</summary>
		Setup2Values<double, double> UserValuesForShear { get; }

		/// <summary>Gets the greatest spacing (m) of the links of a column with the least longitudinal bar's diameter and the section's least dimension (m).</summary>
		double? GetMaxShearReinfDistColumn(double reinfDiameter, double minCssDimension);
	}
}
