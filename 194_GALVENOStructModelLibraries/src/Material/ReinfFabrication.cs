namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>How reinforcing steel is made.</summary>
	public enum ReinfFabrication
	{
		HotRolled,
		ColdWorked,
		WrithenBar
	}
}
