/*
 * Records how many fin plates a connection uses; OperationsInfo.FinPlate holds it.
 */
namespace PrideZa.ConDesignProposer.Common
{
	public class FinPlate
	{
		public int Count { get; set; }
	}
}
