/*
 * Records how many cleats a connection uses; OperationsInfo.Cleat holds it.
 */
namespace PrideZa.ConDesignProposer.Common
{
	public class Cleat
	{
		public int Count { get; set; }
	}
}
