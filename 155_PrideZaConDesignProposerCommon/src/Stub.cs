/*
 * Records how many stubs a connection uses; OperationsInfo.Stub holds it.
 */
namespace PrideZa.ConDesignProposer.Common
{
	public class Stub
	{
		public int Count { get; set; }
	}
}
