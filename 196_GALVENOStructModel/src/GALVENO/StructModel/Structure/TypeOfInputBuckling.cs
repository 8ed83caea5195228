namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// How the buckling values of a system length in one direction are given: worked out by the
	/// program, or typed in by the user as a coefficient or as a length. The lateral-torsional
	/// directions read the same values as the way the critical moment is given.
	/// </summary>
	public enum TypeOfInputBuckling
	{
		Calculate,
		Value,
		Length,
		Automatic,
		SeparateCriticalBuckling,

		// The other names under which the callers read the same kinds.
		AutomaticByStructureRules = Automatic,
		Manual = Value,
		ManualConstant = Value,
		ManualParts = Length,
		Dimensionless = Value,
		Specif = Length,
	}
}
