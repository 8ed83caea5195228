namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A direction that a support holds: the three translations, then the three rotations, in the
	/// solver's order (the value plus one is the solver's degree of freedom).
	/// </summary>
	public enum SupportDirrection
	{
		X,
		Y,
		Z,
		Rx,
		Ry,
		Rz,

		/// <summary>The names other callers give the two translations in the plane.</summary>
		Ux = X,

		Uy = Y,

		Dx = X,

		Dy = Y,
	}
}
