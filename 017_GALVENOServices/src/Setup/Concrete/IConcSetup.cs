namespace GALVENO.Services.Setup.Concrete
{
	/// <summary>
	/// The concrete code setup of a project: the code's coefficients and limits.
	/// </summary>
	public interface IConcSetup
	{
		/// <summary>Gets or sets how the section's forces are checked against its interaction diagram.</summary>
		GALVENO.Services.Concrete.IntDiagram.IntDiagCheckMethod InteractionDiagramCheckType { get; set; }

		/// <summary>Gets or sets how many parts a design member is cut into at least for zones of constant stiffness.</summary>
		int InteractionDiagramCurveResolution { get; set; }

		/// <summary>Gets or sets the longest zone of constant stiffness on a design member, in metres.</summary>
		double InteractionDiagramSeekerGap { get; set; }

		/// <summary>Gets the setup of the nonconformities: which are reported and how severe each is.</summary>
		GALVENO.Services.NonConformity.INonConformitySetup NonConformity { get; }

		/// <summary>Gets or sets which serviceability calculations (short or long term) are run.</summary>
		GALVENO.Concrete.SingleCheckProject.TypeOfSLSCalculation TypeSLSCalculation { get; set; }
	}
}
