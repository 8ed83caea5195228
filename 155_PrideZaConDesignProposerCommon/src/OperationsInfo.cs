/*
 * Per-operation counts of a connection's manufacture, as referenced by ConManufacture and
 * IConManufacture. Each property is a separate class reference that starts as null, so an
 * operation that was never set reads as null rather than as a zero count.
 */
namespace PrideZa.ConDesignProposer.Common
{
	public class OperationsInfo
	{
		public EndPlate EndPlate { get; set; }

		public ShiftedEndPlate ShiftedEndPlate { get; set; }

		public Stub Stub { get; set; }

		public PlateToPlate PlateToPlate { get; set; }

		public SplicePlate SplicePlate { get; set; }

		public GussetPlate GussetPlate { get; set; }

		public ConnectingPlate ConnectingPlate { get; set; }

		public FinPlate FinPlate { get; set; }

		public Cleat Cleat { get; set; }

		public Anchoring Anchoring { get; set; }

		public Opening Opening { get; set; }

		public GeneralPlate GeneralPlate { get; set; }

		public Stiffener Stiffener { get; set; }
	}
}
