namespace GALVENO.StructModel.Libraries.Material.SIA
{
	/// <summary>
	/// The relaxation class of a prestressing steel of SIA 262.
	/// </summary>
	public enum RelaxationClassTypeSIA
	{
		R1andR2,
		R3,
		R4,
	}
}
