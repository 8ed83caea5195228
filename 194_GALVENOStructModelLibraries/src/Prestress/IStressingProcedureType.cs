using CI.DataModel;

namespace GALVENO.StructModel.Libraries.Prestress
{
	/// <summary>The stressing procedure a stressing bed applies.</summary>
	public interface IStressingProcedureType : IModelItem
	{
		/// <summary>Gets or sets the kind of the procedure.</summary>
		ProcedureType ProcedureType { get; set; }

		/// <summary>Gets or sets the kind of the procedure (the same as <see cref="ProcedureType"/>).</summary>
		ProcedureType Type { get; set; }
	}
}
