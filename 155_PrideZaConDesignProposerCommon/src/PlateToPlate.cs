/*
 * Records how many plate-to-plate joints a connection uses; OperationsInfo.PlateToPlate holds it.
 */
namespace PrideZa.ConDesignProposer.Common
{
	public class PlateToPlate
	{
		public int Count { get; set; }
	}
}
