/*
 * Records how many splice plates a connection uses; OperationsInfo.SplicePlate holds it.
 */
namespace PrideZa.ConDesignProposer.Common
{
	public class SplicePlate
	{
		public int Count { get; set; }
	}
}
