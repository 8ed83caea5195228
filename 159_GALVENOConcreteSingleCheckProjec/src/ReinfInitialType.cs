namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>
	/// How the reinforcement's initial state is taken: not given, ignored (111's stiffness
	/// calculator), or without the prestress's long-term losses (105's initials control).
	/// </summary>
	public enum ReinfInitialType
	{
		None,
		Ignore,
		NoPrestressLongTermLosses,
	}
}
