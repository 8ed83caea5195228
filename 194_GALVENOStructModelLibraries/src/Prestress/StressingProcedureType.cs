using CI.DataModel;

namespace GALVENO.StructModel.Libraries.Prestress
{
	/// <summary>The stressing procedure a stressing bed applies.</summary>
	public class StressingProcedureType : ElementBase, IStressingProcedureType
	{
		/// <summary>Gets or sets the kind of the procedure.</summary>
		public ProcedureType ProcedureType { get; set; }

		/// <summary>Gets or sets the kind of the procedure (the same as <see cref="ProcedureType"/>).</summary>
		public ProcedureType Type
		{
			get { return ProcedureType; }
			set { ProcedureType = value; }
		}
	}
}
