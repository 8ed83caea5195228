namespace GALVENO.Analysis
{
	/// <summary>
	/// The kind of a load acting on a checked section: permanent load, prestressing (its load,
	/// factor and restraint), imperfection and second-order effect, and the loads at the beginning
	/// and the end of a member.
	/// </summary>
	public enum LoadType
	{
		PermanentLoad,
		PrestressLoad,
		PrestressFactor,
		PrestressRestraint,
		Imperfection,
		SecondOrderEffect,
		Begin,
		End,
	}
}
