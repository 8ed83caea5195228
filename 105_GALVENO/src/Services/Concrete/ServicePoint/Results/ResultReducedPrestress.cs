namespace GALVENO.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// The outcome of the brittle failure check with the prestress reduced (EN 1992-2 6.1(109)):
	/// whether the prestress was reduced, so that the minimum reinforcement area of 6.1(110) is
	/// worked out.
	/// </summary>
	public enum ResultReducedPrestress
	{
		/// <summary>The prestress was not reduced.</summary>
		NotReduced,

		/// <summary>The prestress was reduced.</summary>
		Reduced,

		/// <summary>The same as <see cref="Reduced"/>: the name the EN chapters read.</summary>
		Yes = Reduced,
	}
}
