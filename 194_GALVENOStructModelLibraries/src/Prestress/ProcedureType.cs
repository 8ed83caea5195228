namespace GALVENO.StructModel.Libraries.Prestress
{
	/// <summary>The stressing procedure of a stressing bed's tendons.</summary>
	public enum ProcedureType
	{
		NoneProcedure,
		PreTension,
		PostTension
	}
}
