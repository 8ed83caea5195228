namespace GALVENO.Services.Setup.Concrete.Ec2
{
	/// <summary>
	/// The EN 1992 setup of a concrete project as its callers read and set it: the partial factors
	/// of the materials (2.4.2.4), αcc (3.1.6), the strut angle (6.2.3) and the normal force step of
	/// an exported interaction diagram.
	/// </summary>
	public interface IConcSetupECEN : IConcSetup
	{
		/// <summary>Gets the national annex whose values the setup holds.</summary>
		NationalAnnexCode AnnexCode { get; }

		/// <summary>Gets αcc, the long term effects on the compressive strength of concrete (3.1.6 (1)).</summary>
		double AlphaCc { get; }

		/// <summary>Gets or sets the angle θ between the concrete struts and the member's axis (6.2.3).</summary>
		double Theta { get; set; }

		/// <summary>Gets the greatest angle θ of the struts (6.2.3 (2)).</summary>
		double ThetaMax { get; }

		/// <summary>Gets γc and γs of the persistent and transient design situations, and whether they differ from the code's.</summary>
		void GetPersistentMaterialFactors(ref bool userDefined, ref double gammaC, ref double gammaS);

		/// <summary>Gets γc and γs of the accidental design situations, and whether they differ from the code's.</summary>
		void GetAccidentalMaterialFactors(ref bool userDefined, ref double gammaC, ref double gammaS);

		void SetPersistentMaterialFactors(double gammaC, double gammaS);

		void SetAccidentalMaterialFactors(double gammaC, double gammaS);

		void SetAlphaCc(double alphaCc);

		/// <summary>
		/// Whether the setup's annex takes the cement coefficient s of a high strength concrete by its NCI to 3.1.2 (6)
		/// (the German annex's complementary rule); the coefficient's callers read it as their high strength flag.
		/// </summary>
		bool? NA_3_1_2_6_NCI_HighStrengthConcrete();

		/// <summary>Gets the least strut angle θ (radians) of 6.2.3 (2).</summary>
		double NA_6_2_3_2_ThetaMin();

		/// <summary>Gets the least mandrel diameter (m) of a bar of the diameter (m), 8.3 (2).</summary>
		double NA_8_3_2_MinDiameterOfMandrel(double diameter);

		/// <summary>Gets the least clear distance (m) of parallel bars of the diameter with the aggregate size (m), 8.2 (2).</summary>
		double NA_8_2_2_MinLongReinfDist(double diameter, double stoneDiameter, int numLayers);

		/// <summary>Gets the greatest longitudinal spacing (m) of the shear reinforcement of a beam of the effective depth (m) with links at the angle (degrees), 9.2.2 (6).</summary>
		double NA_9_2_2_6_MaxShearReinfDistBeam(double effHeight, double stirrupAngle);

		/// <summary>Gets the greatest spacing (m) of the transverse reinforcement of a column whose least longitudinal bar has the diameter (m), 9.5.3 (3).</summary>
		double NA_9_5_3_3_MaxShearReinfDistColumn(double reinfDiameter);

		/// <summary>Gets the least anchorage of links, 8.5: whether the user gives it, its multiple of the diameter and its least length (m).</summary>
		Setup3Values<bool, double, double> MinAnchLenShear { get; }

		/// <summary>Gets whether the strut angle θ is optimised (6.2.3), and to which end of its range (the window's switch and the code values' row).</summary>
		Setup2Values<bool, GALVENO.Services.Concrete.StrutAngleMethod> StrutAngleOptimalization { get; }
	}
}
