namespace GALVENO.Services.MemberData.Concrete.SIA
{
	/// <summary>
	/// The formula of SIA 262 by which a column's maximum curvature is found.
	/// </summary>
	public enum TypeCalcMaxCurvatureSIA
	{
		TypeCalcMaxCurvatureForm77,
		TypeCalcMaxCurvatureForm78,
	}
}
