namespace GALVENO.Services.Setup.Concrete.GFRP
{
	/// <summary>
	/// The setup of a concrete project reinforced with GFRP bars as the single-check window reads and sets it:
	/// the detailing limits of the bars and stirrups (the export of an interaction diagram is <see cref="IConcSetup"/>'s).
	/// </summary>
	public interface IConcSetupGFRP : IConcSetup
	{
		/// <summary>Gets the least diameter of the mandrel a stirrup of the diameter is bent on.</summary>
		double MinDiameterOfMandrel(double stirrupDiameter);

		/// <summary>Gets the greatest distance of the shear reinforcement of a beam of the effective height, with stirrups at the angle.</summary>
		double MaxShearReinfDistBeam(double effHeight, double stirrupAngle);

		/// <summary>Gets the least clear distance of the longitudinal bars: a switch, multiples of the bar and aggregate diameters, and a fixed least value.</summary>
		Setup4Values<bool, double, double, double> MinLongReinfDist { get; }

		/// <summary>Gets the least anchorage length of the shear reinforcement: a switch, a multiple of the diameter and a fixed least value.</summary>
		Setup3Values<bool, double, double> MinAnchLenShear { get; }
	}
}
