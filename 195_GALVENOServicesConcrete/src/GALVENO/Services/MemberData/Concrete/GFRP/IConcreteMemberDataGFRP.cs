namespace GALVENO.Services.MemberData.Concrete.GFRP
{
	/// <summary>
	/// Concrete member data of a member reinforced with GFRP bars.
	/// </summary>
	public interface IConcreteMemberDataGFRP : IConcreteMemberData
	{
		/// <summary>Gets the member's calculation setup (the one <see cref="IConcreteMemberData.GetCalculationSetup"/> gives).</summary>
		MemberDataCalculationSetup CalculationSetup { get; }

		/// <summary>Gets whether the final creep coefficient is worked out by the code or given.</summary>
		InputValue CreepCoeffInfinityValue { get; }

		/// <summary>Gets or sets the exposure classes of the member.</summary>
		GALVENO.Services.Concrete.GFRP.IExposureClassesDataGFRP ExposureClassesData { get; set; }
	}
}
