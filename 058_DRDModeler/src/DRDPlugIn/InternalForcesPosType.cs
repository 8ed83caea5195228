namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// Where on a member an internal force acts: at one of its ends, at a given position, at the
	/// start or end of the component it belongs to, or at a connection.
	/// </summary>
	public enum InternalForcesPosType
	{
		IFPT_Beginning,
		IFPT_End,
		Begin,
		End,
		PosI,
		PosJ,
		PosС,
		Specific,
		User,
		ComponentStart,
		ComponentEnd,
		Connection,
	}
}
