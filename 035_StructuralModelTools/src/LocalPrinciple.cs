namespace StructuralModelTools
{
	///<summary>
	/// Axis
	///</summary>
	public enum LocalPrinciple
	{
		///<exclude/>
		local,
		///<exclude/>
		principle,
	}
}
