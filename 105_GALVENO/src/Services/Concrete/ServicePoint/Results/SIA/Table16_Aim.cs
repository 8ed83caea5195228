namespace GALVENO.Services.Concrete.ServicePoint.Results.SIA
{
	/// <summary>
	/// The row of SIA 262 Table 16 (the requirements on crack limitation) that a crack check of a
	/// section is made for.
	/// </summary>
	public enum Table16_Aim
	{
		Table16_1,
		Table16_2,
		Table16_3,
		Table16_4,
	}
}
