namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>
	/// The kinds its callers name.
	/// </summary>
	public enum CssEffectType
	{
		None,
		ConstantForce,
		RotationKinematic,
		CssTypeForce,
		CssTypePlane,
		SectionForces,
		PlaneStress,
		CssInternalForce,
		CssPlaneDeformation,
		WithAndWithoutLongTermEffects,
		AprioriCracking,
	}
}
