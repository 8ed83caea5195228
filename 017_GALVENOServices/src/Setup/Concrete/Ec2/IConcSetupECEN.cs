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

		/// <summary>Gets or sets the step of the normal force between the exported points of an interaction diagram (N; 0: 20 steps over the section's range).</summary>
		double InteractionDiagramDivision { get; set; }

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
	}
}
