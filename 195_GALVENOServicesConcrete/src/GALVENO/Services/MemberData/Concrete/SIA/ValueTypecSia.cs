namespace GALVENO.Services.MemberData.Concrete.SIA
{
	/// <summary>
	/// How a column's factor c of the curvature distribution is given (SIA 262).
	/// </summary>
	public enum ValueTypecSia
	{
		Initialization,
		UserDefined,
		General,
		ReforcedMoment,
		TriangularMoment,
		UniformLoadCantilever,
		UniformLoadFixedSupport,
		UniformLoadSimpleColumn,
		Formula,
	}
}
