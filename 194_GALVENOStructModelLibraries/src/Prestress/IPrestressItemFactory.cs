namespace GALVENO.StructModel.Libraries.Prestress
{
	/// <summary>Creates the prestress items of a structural model.</summary>
	public interface IPrestressItemFactory
	{
		/// <summary>Creates a stressing bed in the model's container.</summary>
		IStressingBed CreateStressingBed();

		/// <summary>Creates a stressing bed that no container holds yet.</summary>
		IStressingBed CreateStressingBedOutsideContainer();

		/// <summary>Creates a stressing procedure of the given kind.</summary>
		IStressingProcedureType CreateStressingProcedureType(ProcedureType procedureType);
	}
}
