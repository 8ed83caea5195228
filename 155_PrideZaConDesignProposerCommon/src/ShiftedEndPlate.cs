/*
 * Records how many shifted end plates a connection uses; OperationsInfo.ShiftedEndPlate holds it.
 */
namespace PrideZa.ConDesignProposer.Common
{
	public class ShiftedEndPlate
	{
		public int Count { get; set; }
	}
}
