namespace GALVENO.Results
{
	/// <summary>
	/// The kind of results a result item holds or a reader reads.
	/// </summary>
	public enum TypeResults
	{
		None,
		Force,
		Deformations,
		Reaction,
		Stress,
		Displacements,
		DeformationsDynamic,
		EigenVectors,
		EigenVectorsSolid,
		Buckling,
		IF_NorMaxMin,
		ECtypeResultMVNt,
		PrimaryMember,
		Combination,
		CS,

		// Per-component results of the analysis files.
		X,
		Rx,
		M,
		Us,
		UZ,

		// Per-element-type results of the analysis files.
		Beam,
		Shell,
		Truss,
		Cable,
		SpringElement,
		DampingElement,

		// Surface results of the analysis files.
		MEMBRANE_STRESS,
		MEMBRANE_STRAIN,
		MEMBRANE_FORCE,
		RESULTANT_MOMENTUM,
		BENDING_MOMENT_AND_TORSION,
		NODAL_TEMPERATURE,

		// Strains of the direct design.
		DirectDesignStrain,

		// The connection's FE results by kind of element.
		Internal1D,
		Internal2D,
		InternalStress,
		BuckledShape,
		DeformedShape,
		Contact,

		// The other names under which the callers read the same kinds.
		F = Force,
		R = Reaction,
		Reactions = Reaction,
		ReactionNode = Reaction,
		Deformation = Deformations,
		DisplacementNode = Displacements,
	}
}
