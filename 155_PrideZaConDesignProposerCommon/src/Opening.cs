/*
 * Records how many openings a connection uses; OperationsInfo.Opening holds it.
 */
namespace PrideZa.ConDesignProposer.Common
{
	public class Opening
	{
		public int Count { get; set; }
	}
}
