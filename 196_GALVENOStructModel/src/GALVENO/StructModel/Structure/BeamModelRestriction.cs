namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// How a design member's beam is modelled: by its cross-section's kind (the member's editor offers these)
	/// or by what its ends are restrained to (the substructure builder maps these to segment end flags).
	/// </summary>
	public enum BeamModelRestriction
	{
		/// <summary>The model is chosen by the cross-section.</summary>
		Auto,

		/// <summary>An Euler-Bernoulli beam.</summary>
		EulerianBeam,

		/// <summary>A beam of an I or H section.</summary>
		IHBeam,

		/// <summary>A beam of a T section.</summary>
		TBeam,

		/// <summary>The ends are not restrained.</summary>
		Unrestricted,

		/// <summary>The ends are pinned.</summary>
		Pin,

		/// <summary>The ends are pinned, with the torsion fixed.</summary>
		Fixed,

		/// <summary>The ends are pinned about z, with the rotation about y and the torsion restrained.</summary>
		RestrainedRotUy,
	}
}
