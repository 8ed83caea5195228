namespace SyneLin.Connections.Data
{
	/// <summary>
	/// None is explicitly zero, so a default value means no alignment is applied.
	/// </summary>
	public enum AlignmentType
	{
		None = 0,
		ToMemberPlate,
		ToMemberPlateRotateThenTranslate
	}
}
