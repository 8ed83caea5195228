namespace GALVENO.Services.Concrete.ServicePoint.Results.SIA
{
	/// <summary>
	/// The requirements a crack width is checked for (SIA 262 4.4.2, Figure 31: A normal, B
	/// increased, C high), or a limit stress the user gives.
	/// </summary>
	public enum CrackWidthRequirementsSIA
	{
		Normal,
		Increased,
		High,
		UserDefined,
	}
}
