using CI.DataModel;

namespace GALVENO.StructModel.Libraries.Prestress
{
	/// <summary>Creates the EN 1992-1-1 prestress items of a structural model.</summary>
	public class PrestressItemFactoryEC : ModelItemFactoryBase, IPrestressItemFactory
	{
		private int lastStressingBedId;

		public PrestressItemFactoryEC(IContainerStorage storage)
			: base(storage)
		{
		}

		public IStressingBed CreateStressingBed()
		{
			var bed = this.CreatePersistentObj<StressingBedEc2, IStressingBed>(ref this.lastStressingBedId);
			bed.Id = this.lastStressingBedId;
			return bed;
		}

		public IStressingBed CreateStressingBedOutsideContainer()
		{
			return new StressingBedEc2();
		}

		public IStressingProcedureType CreateStressingProcedureType(ProcedureType procedureType)
		{
			return new StressingProcedureType { ProcedureType = procedureType };
		}
	}
}
