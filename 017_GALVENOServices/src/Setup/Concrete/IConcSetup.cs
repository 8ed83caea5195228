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

		/// <summary>Gets or sets which SLS states are calculated: short term, long term or both.</summary>
		GALVENO.Concrete.SingleCheckProject.TypeOfSLSCalculation TypeSLSCalculation { get; set; }

		/// <summary>Gets or sets whether the vestigial resistance of concrete in tension is taken.</summary>
		bool VestigalResistance { get; set; }

		/// <summary>Gets or sets how concrete in tension is taken in members of one axis.</summary>
		TypeOfNoResistanceOfConcreteInTension1D NoResistanceOfConcreteInTension1D { get; set; }

		/// <summary>Gets or sets how concrete in tension is taken in two-way slabs and walls.</summary>
		TypeOfNoResistanceOfConcreteInTension1D NoResistanceOfConcreteInTension2D { get; set; }

		/// <summary>Gets or sets the step of the normal force between the exported points of an interaction diagram (N; 0: 20 steps over the section's range).</summary>
		double InteractionDiagramDivision { get; set; }

		/// <summary>Gets or sets how the interaction diagram is exported (the window's export settings).</summary>
		GALVENO.Services.Concrete.IntDiagram.IntDiagCheckMethod InteractionDiagramExportType { get; set; }
	}
}
