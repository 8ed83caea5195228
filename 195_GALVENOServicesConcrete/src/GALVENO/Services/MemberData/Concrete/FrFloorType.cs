namespace GALVENO.Services.MemberData.Concrete
{
	/// <summary>
	/// The floor a column stands on for the fire-resistance check: the kinds its callers name.
	/// </summary>
	public enum FrFloorType
	{
		Other,
		TopFloor,
	}
}
